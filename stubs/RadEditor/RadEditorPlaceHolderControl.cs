// Stand-in for the rich text editor's placeholder control (Telerik.WebControls): an HTML
// placeholder control, as HtmlPlaceholderControl.
namespace Telerik.WebControls
{
	public class RadEditorPlaceHolderControl : Microsoft.ContentManagement.WebControls.HtmlPlaceholderControl
	{
	}
}

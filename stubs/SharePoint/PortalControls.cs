// Stand-in for SharePoint's portal page controls (Microsoft.SharePoint.Portal.WebControls and
// Microsoft.SharePoint.WebControls.Theme): plain controls that render nothing.
using System.Web.UI;

namespace Microsoft.SharePoint.Portal.WebControls
{
	public class PortalControl : Control
	{
		/// <summary>
		/// Renders nothing, unlike SharePoint, where controls such as PageHeader and Theme write
		/// markup.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
		}
	}

	public class ShowMessageToNonScriptableClients : PortalControl { }

	public class CustomCSSResourceElement : PortalControl { }

	public class PageHeader : PortalControl { }

	public class WebProperty : PortalControl { }

	public class CategoryProperty : PortalControl { }

	public class EditModeSettingsLink : PortalControl { }

	public class PageLevelError : PortalControl { }
}

namespace Microsoft.SharePoint.WebControls
{
	public class Theme : Microsoft.SharePoint.Portal.WebControls.PortalControl { }
}

using System.ComponentModel;
using System.IO;
using System.Web.UI;
using System.Web.UI.Design;

namespace McmsSpsWebControlLibrary.Design
{
	/// <summary>
	/// This class enables the design mode experience for the Global Navigation Control
	/// </summary>
	public class McmsGlobalNavigationDesigner : System.Web.UI.Design.ControlDesigner
	{
		//holds a reference to the Global Navigation server control.
		private McmsGlobalNavigationControl globalNavControl;
	
		/// <summary>
		/// Overridden method that returns fake html to the designer for rendering.
		/// </summary>
		/// <returns>text to the designer</returns>
		public override string GetDesignTimeHtml()
		{
			StringWriter sw = new StringWriter();
			HtmlTextWriter tw = new HtmlTextWriter(sw);
			// Design view shows only DesignText, with no wrapper or CSS class.
			tw.Write(this.globalNavControl.DesignText);
			GetPersistInnerHtml();
			return sw.ToString();
		}

		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize(component);
			// Stores the control so GetDesignTimeHtml can read DesignText.
			this.globalNavControl = (McmsGlobalNavigationControl)component;
		}

	}
}

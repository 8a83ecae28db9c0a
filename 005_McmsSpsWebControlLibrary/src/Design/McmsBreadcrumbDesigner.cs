using System.ComponentModel;
using System.IO;
using System.Web.UI;
using System.Web.UI.Design;

namespace McmsSpsWebControlLibrary.Design
{
	/// <summary>
	/// This class enables the design mode experience for the breadcrumb control.
	/// </summary>
	public class McmsBreadcrumbDesigner : System.Web.UI.Design.ControlDesigner
	{
		//holds a reference to the breadcrumb server control.
		private McmsBreadcrumbControl breadcrumbControl;
	
		/// <summary>
		/// Overridden method that returns fake html to the designer for rendering.
		/// </summary>
		/// <returns>text to the designer</returns>
		public override string GetDesignTimeHtml()
		{
			// Builds placeholder markup for the designer from CssClass and DesignText, without any
			// content server context.
			StringWriter sw = new StringWriter();
			HtmlTextWriter tw = new HtmlTextWriter(sw);
			// CssClass is inserted into the attribute unencoded.
			tw.Write("<div class='" + this.breadcrumbControl.CssClass + "'>");
			tw.Write(breadcrumbControl.DesignText);
			tw.Write("</div>");
			GetPersistInnerHtml();
			return sw.ToString();
		}
	
		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize(component);
			// Stores the control instance so GetDesignTimeHtml can read its design-time
			// properties.
			this.breadcrumbControl = (McmsBreadcrumbControl)component;
		}
	}
}

/// <summary>
/// McmsSpsWebControlLibrary
/// </summary>
using System;

namespace McmsSpsWebControlLibrary.Design
{
	/// <summary>
	/// Summary Designer Control
	/// </summary>
	/// <lastmodified>November 2002</lastmodified>	
	public class McmsSummaryDesigner : System.Web.UI.Design.ControlDesigner
	{
		/// <summary>
		/// This is set in Initialize and read in GetDesignTimeHtml, so Initialize must run first.
		/// </summary>
		private
		McmsSummary summaryControl;
		
		/// <summary>
		/// Override for the GetDesignTimeHtml so we can fool the user
		/// a little more by showing a representation of the final output to 
		/// the administrator.
		/// </summary>
		/// <returns>String from the serializer</returns>
		public override string GetDesignTimeHtml()
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			System.Web.UI.HtmlTextWriter tw = new System.Web.UI.HtmlTextWriter(sw);

			// DesignText is written verbatim, and null or empty gives empty design-time HTML.
			tw.Write(summaryControl.DesignText);
			
			this.GetPersistInnerHtml();
			
			return sw.ToString();

		}
		/// <summary>
		/// Initializer
		/// </summary>
		/// <param name="component"></param>
		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize(component);
			// The direct cast throws for any control other than McmsSummary.
			summaryControl = (McmsSummary)component;
		}
	}
}

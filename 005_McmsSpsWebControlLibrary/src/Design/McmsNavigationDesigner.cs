/// <summary>
/// McmsSpsWebControlLibrary
/// </summary>
using System;

namespace McmsSpsWebControlLibrary.Design
{	
	/// <summary>
	/// Navigation Designer Control
	/// </summary>
	/// <lastmodified>November 2002</lastmodified>	
	public class McmsNavigationDesigner : System.Web.UI.Design.ControlDesigner
	{
		/// <summary>
		/// This is set in Initialize and read in GetDesignTimeHtml, so Initialize must run first.
		/// </summary>
		private
		McmsNavigationControl navigationControl;

		/// <summary>
		/// Override for the GetDesignTimeHtml so we can fool the user
		/// a little more by showing a representation of the final output to 
		/// the administrator.
		/// <example>
		///	 (See Left Navigation documentation)
		///  <img src="" alt="Navigation Interface Example" align="middle" border="0">
		/// </example>
		/// </summary>
		/// <returns>String from the serializer</returns>
		public override string GetDesignTimeHtml()
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			System.Web.UI.HtmlTextWriter tw = new System.Web.UI.HtmlTextWriter(sw);

			// The designer output is DesignText written out verbatim, with no encoding. A null or
			// empty DesignText gives empty design-time HTML.
			tw.Write(navigationControl.DesignText);
			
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
			// The direct cast throws if this designer is attached to any control other than
			// McmsNavigationControl.
			navigationControl = (McmsNavigationControl)component;
		}
	}
}

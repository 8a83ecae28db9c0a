using System;
using System.Web.UI.WebControls;
using System.Resources;
using Microsoft.ContentManagement.Publishing;

namespace CmsSharePointConnector
{
	/// <summary>
	/// Header user control holding the global navigation control and the application-wide
	/// localization resource manager.
	/// </summary>
	public abstract class ExternalHeader : System.Web.UI.UserControl
	{
		protected McmsSpsWebControlLibrary.McmsGlobalNavigationControl McmsGlobalNavigationControl1;
		protected System.Resources.ResourceManager LocalizationResourceManager;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			CmsHttpContext cms = CmsHttpContext.Current;
		}

		#region Web Form Designer generated code

		/// <summary>
		/// Raises OnInit event
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>
		///	This call is required by the Web Form Designer.
		/// Do not modify the contents of this method.
		/// </remarks>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
			// The resource manager is shared through application state under this key. If nothing
			// is stored there, the field stays null. If another type is stored there, the cast
			// throws.
			LocalizationResourceManager = (ResourceManager) Application["CmsSharePointConnectorResourceManager"];
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}


		#endregion
	}
}

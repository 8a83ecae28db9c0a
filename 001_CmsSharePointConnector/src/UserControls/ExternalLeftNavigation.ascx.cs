using System;
using Microsoft.ContentManagement.Publishing;
using System.Resources;
using McmsSpsWebControlLibrary;
using Microsoft.ContentManagement.Web.Caching;

namespace CmsSharePointConnector.UserControls
{
	/// <summary>
	///		Summary description for ExternalLeftNavigation.
	///	</summary>
	public abstract class ExternalLeftNavigation : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Literal LTPoweredBy;
		protected McmsSpsWebControlLibrary.McmsNavigationControl McmsLeftNavigationControl;
		protected System.Resources.ResourceManager LocalizationResourceManager;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Ties cached output of this control to CMS content as a whole, so a cached copy is
			// revalidated when content changes instead of serving stale navigation.
			CmsHttpCachePolicy.Current.AddValidationCallbackAllCmsContent();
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
			// Shared through application state under this key. It is null if nothing is stored
			// there, and the cast throws if another type is stored.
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

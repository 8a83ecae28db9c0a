namespace DrabeRen.Templates
{
using System;
using System.ComponentModel;
using System.Resources;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.WebControls;
using Microsoft.ContentManagement.WebControls.Design;	
using Microsoft.ContentManagement.SharePoint.WebControls;

	/// <summary>
	///		Summary description for PressReleaseDoc.
	/// </summary>
	public class PressReleaseDoc : System.Web.UI.Page
	{
		#region Custom Placeholders
		//These are required by the Designer
		protected System.Web.UI.HtmlControls.HtmlGenericControl metaData;
		protected Microsoft.ContentManagement.WebControls.HtmlPlaceholderControl Title;
		protected Microsoft.ContentManagement.WebControls.HtmlPlaceholderControl Htmlplaceholdercontrol1;
		#endregion
		#region MCMS Controls
		//These are required by the Designer
		protected Microsoft.SharePoint.Portal.WebControls.ShowMessageToNonScriptableClients ShowMessageToNonScriptableClients1;
		protected Microsoft.SharePoint.Portal.WebControls.CustomCSSResourceElement CustomCSSResourceElement1;
		protected Microsoft.SharePoint.WebControls.Theme Theme1;
		protected Microsoft.SharePoint.Portal.WebControls.PageHeader PageHeaderID;
		protected Microsoft.SharePoint.Portal.WebControls.WebProperty WebProperty1;
		protected Microsoft.SharePoint.Portal.WebControls.CategoryProperty CategoryProperty1;
		protected Microsoft.SharePoint.Portal.WebControls.EditModeSettingsLink EditModeSettingsLink1;
		protected Microsoft.SharePoint.Portal.WebControls.PageLevelError PageLevelError;
		protected Microsoft.ContentManagement.SharePoint.WebControls.SharePointDocumentPlaceholderControl BodyDocument;
		#endregion


		/// <summary>
		/// Uses the same "DrabeRenResourceManager" entry as PressRelease, so both templates share
		/// one resource set.
		/// </summary>
		protected System.Resources.ResourceManager LocalizationResourceManager;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

			// A missing entry leaves the field null, and a wrong type throws on the cast. Anything
			// that reads the field later has to allow for null.
			LocalizationResourceManager = (ResourceManager) Application["DrabeRenResourceManager"];             
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}

namespace DrabeRen.Templates
{
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.Publishing.Extensions.Placeholders;
using Microsoft.ContentManagement.WebControls;
using Microsoft.ContentManagement.WebControls.Design;


	/// <summary>
	///		Summary description for JobPosting.
	/// </summary>
	public class JobPosting : System.Web.UI.Page
	{
		#region MCMS Controls
		//These are required by the Designer
		protected Microsoft.SharePoint.Portal.WebControls.ShowMessageToNonScriptableClients ShowMessageToNonScriptableClients1;
		protected Microsoft.SharePoint.Portal.WebControls.CustomCSSResourceElement CustomCSSResourceElement1;
		protected Microsoft.SharePoint.WebControls.Theme Theme1;
		protected Microsoft.SharePoint.Portal.WebControls.PageHeader PageHeaderID;
		protected Microsoft.SharePoint.Portal.WebControls.WebProperty WebProperty1;
		protected Microsoft.SharePoint.Portal.WebControls.CategoryProperty CategoryProperty1;
		protected Microsoft.SharePoint.Portal.WebControls.EditModeSettingsLink EditModeSettingsLink1;
		protected System.Web.UI.WebControls.Label TitleLabel;
		protected WelviTec.CustomProperties CustomProperties1;
		protected Microsoft.ContentManagement.WebControls.HtmlPlaceholderControl HtmlPlaceholderControl1;
		protected Telerik.WebControls.RadEditorPlaceHolderControl RadEditorPlaceHolderControl1;
		protected Telerik.WebControls.RadEditorPlaceHolderControl RadEditorPlaceHolderControl2;
		protected WelviTec.JobDetails JobDetails1;
		protected System.Web.UI.WebControls.Label Label1;
		protected Microsoft.SharePoint.Portal.WebControls.PageLevelError PageLevelError;
		#endregion

		/// <summary>
		/// Needs a current posting. Casting a null Posting gives null, and reading DisplayName then
		/// throws NullReferenceException.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The Posting.DisplayName property works only in SCAL. In SPS CAL, you
			// need to use the ChannelItem.
			string title = ((ChannelItem)CmsHttpContext.Current.Posting).DisplayName;
			TitleLabel.Text = title;
		}

	
		#region Web Form Designer generated code
		/// <summary>
		/// Only Page_Load is wired. It sets TitleLabel on every request, including postbacks.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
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

/*
 * Press-release template code-behind. Page_Load reveals the metaData block only in the two
 * authoring modes and writes two resource strings into description cells. OnInit sets
 * LocalizationResourceManager from application state, and Page_Load depends on it having done so.
 */
using System;
using System.Data;
using System.Web;
using System.Resources;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.WebControls;
using Microsoft.ContentManagement.Publishing.Extensions.Placeholders;

namespace CmsSharePointConnector.Templates
{
	public class ExternalPressRelease : Page
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl metaData;
		protected System.Web.UI.HtmlControls.HtmlTableCell summaryImageDesc;
		protected System.Web.UI.HtmlControls.HtmlTableCell descriptionDesc;
		protected System.Resources.ResourceManager LocalizationResourceManager;

		private void Page_Load(object sender, EventArgs e)
		{
			CmsHttpContext cms = CmsHttpContext.Current;

			// The two stacked case labels share one branch, so re-editing and creating behave
			// alike. Any other mode falls to default and hides metaData.
			switch (WebAuthorContext.Current.Mode)
			{
				case WebAuthorContextMode.AuthoringReedit:
				case WebAuthorContextMode.AuthoringNew:
					metaData.Visible = true;
					break;
				default:
					metaData.Visible = false;
					break;
			}

			// Both strings are written as raw HTML. A missing key yields null and leaves the cell
			// blank.
			summaryImageDesc.InnerHtml = LocalizationResourceManager.GetString("SummaryImageDescription");
			descriptionDesc.InnerHtml = LocalizationResourceManager.GetString("DescriptionDescription");
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
			// Assigned after base.OnInit but before Load. A null entry makes the GetString calls
			// in Page_Load throw.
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

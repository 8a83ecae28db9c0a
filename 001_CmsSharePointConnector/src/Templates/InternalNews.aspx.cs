/*
 * Code-behind for the internal news template. It declares SharePoint portal controls and CMS
 * placeholders for binding from markup, but its own logic only toggles metaData and fills the two
 * description cells. The metaData block is visible only in AuthoringNew or AuthoringReedit mode.
 * The description text comes from the ResourceManager that OnInit reads from application state
 * before Load runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Resources;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.WebControls;
using Microsoft.ContentManagement.Publishing.Extensions.Placeholders;

namespace CmsSharePointConnector.Templates
{
	public class InternalNews : Page
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl metaData;
		protected System.Web.UI.HtmlControls.HtmlTableCell summaryImageDesc;
		protected System.Web.UI.HtmlControls.HtmlTableCell descriptionDesc;
		/// <summary>
		/// This group of portal fields is declared for markup binding only. No code in this class
		/// reads or sets them.
		/// </summary>
		protected Microsoft.SharePoint.Portal.WebControls.ShowMessageToNonScriptableClients ShowMessageToNonScriptableClients1;
		protected Microsoft.SharePoint.Portal.WebControls.CustomCSSResourceElement CustomCSSResourceElement1;
		protected Microsoft.SharePoint.WebControls.Theme Theme1;
		protected Microsoft.SharePoint.Portal.WebControls.PageHeader PageHeaderID;
		protected Microsoft.SharePoint.Portal.WebControls.WebProperty WebProperty1;
		protected Microsoft.SharePoint.Portal.WebControls.CategoryProperty CategoryProperty1;
		protected Microsoft.SharePoint.Portal.WebControls.EditModeSettingsLink EditModeSettingsLink1;
		protected Microsoft.SharePoint.Portal.WebControls.PageLevelError PageLevelError;
		/// <summary>
		/// The Title, SummaryImage and BodyText placeholders are bound by ID and left to their own
		/// controls. BodyText is a SharePoint document placeholder, unlike the HTML placeholders
		/// used elsewhere.
		/// </summary>
		protected Microsoft.ContentManagement.WebControls.HtmlPlaceholderControl Title;
		protected Microsoft.ContentManagement.WebControls.SingleImagePlaceholderControl SummaryImage;
		protected Microsoft.ContentManagement.SharePoint.WebControls.SharePointDocumentPlaceholderControl BodyText;
		protected System.Resources.ResourceManager LocalizationResourceManager;

		private void Page_Load(object sender, EventArgs e)
		{
			CmsHttpContext cms = CmsHttpContext.Current;

			// Any mode other than these two authoring modes hides metaData.
			if (WebAuthorContext.Current.Mode == WebAuthorContextMode.AuthoringNew ||
				WebAuthorContext.Current.Mode == WebAuthorContextMode.AuthoringReedit)
			{
				metaData.Visible = true;
			}
			else
			{
				metaData.Visible = false;
			}

			// Resource text is assigned as unencoded HTML. A key missing from the resources sets
			// null and leaves the cell empty.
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
			// Page_Load needs this field, so a missing application entry surfaces there as an
			// exception, and a wrong stored type fails here at the cast.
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

/*
 * Internal press-release code-behind. It shows metaData only while the page is being created or
 * re-edited, and fills two description cells from the ResourceManager that OnInit reads from
 * application state. The placeholder fields are bound from markup by ID; this class does not read
 * or set them.
 */
using System;
using System.Data;
using System.Drawing;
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
	public class InternalPressRelease : Page
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl metaData;
		protected System.Web.UI.HtmlControls.HtmlTableCell summaryImageDesc;
		protected System.Web.UI.HtmlControls.HtmlTableCell descriptionDesc;
		/// <summary>
		/// These six placeholders, including the generically named Htmlplaceholdercontrol1, rely on
		/// IDs in the template markup matching these field names.
		/// </summary>
		protected Microsoft.ContentManagement.WebControls.HtmlPlaceholderControl Title;
		protected Microsoft.ContentManagement.WebControls.SingleImagePlaceholderControl SummaryImage;
		protected Microsoft.ContentManagement.WebControls.SingleImagePlaceholderControl Image;
		protected Microsoft.ContentManagement.WebControls.HtmlPlaceholderControl Caption;
		protected Microsoft.ContentManagement.WebControls.HtmlPlaceholderControl Byline;
		protected Microsoft.ContentManagement.WebControls.HtmlPlaceholderControl Htmlplaceholdercontrol1;
		protected Microsoft.ContentManagement.WebControls.HtmlPlaceholderControl BodyText;
		protected System.Resources.ResourceManager LocalizationResourceManager;

		private void Page_Load(object sender, EventArgs e)
		{
			CmsHttpContext cms = CmsHttpContext.Current;
			// The two modes are tested in the opposite order from the news templates, with the
			// same result: any other mode hides metaData.
			if (WebAuthorContext.Current.Mode == WebAuthorContextMode.AuthoringReedit ||
				WebAuthorContext.Current.Mode == WebAuthorContextMode.AuthoringNew)
			{
				metaData.Visible = true;
			}
			else
			{
				metaData.Visible = false;
			}

			// Both strings are used as raw HTML, and a missing key yields null.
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
			// If no ResourceManager is stored under this application key, the field is null and
			// Page_Load throws when it calls GetString.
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

using System;

using System.Resources;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.WebControls;

namespace CmsSharePointConnector.UserControls
{
	/// <summary>
	/// Writes the head tags of a template page.
	/// </summary>
	public abstract class HeadTags : System.Web.UI.UserControl
	{
        /// <summary>
        /// Shows the robot meta tag, which is declared in the markup; this class never sets it.
        /// </summary>
        protected Microsoft.ContentManagement.WebControls.RobotMetaTag RobotMetaTag1;
		protected System.Web.UI.WebControls.Literal LTHeadTagsTitle;

		protected ResourceManager LocalizationResourceManager;

		/// <summary>
		/// Returns the HTML-encoded display name of the current posting.
		/// </summary>
		/// <returns></returns>
		public string GetPageTitle() 
		{
			// CmsHttpContext.Current gives the posting being served for this request.
			CmsHttpContext cmsContext = CmsHttpContext.Current;
			Posting posting = cmsContext.Posting;

			// Encoded so that a display name with markup characters shows as text inside the head.
			return Server.HtmlEncode(posting.DisplayName);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Write the <title> tag
			LTHeadTagsTitle.Text = LocalizationResourceManager.GetString("HeadTagsTitle");
		}

		#region Web Form Designer generated code
		/// <summary>
		/// The resource manager is read after base.OnInit, so it is ready before Page_Load uses it.
		/// It is the instance stored by Global under the same key, and one instance serves every
		/// request.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

			LocalizationResourceManager = (ResourceManager)Application["CmsSharePointConnectorResourceManager"];
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}

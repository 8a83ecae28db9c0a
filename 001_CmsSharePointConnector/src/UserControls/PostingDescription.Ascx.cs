using System;
using System.ComponentModel;

using Microsoft.ContentManagement.WebControls;
using Microsoft.ContentManagement.Publishing;

namespace CmsSharePointConnector.UserControls
{
	/// <summary>
	///		Shows the description of the current posting and lets authors edit it.
	/// </summary>
	public abstract class PostingDescription : System.Web.UI.UserControl
	{
		protected System.Web.UI.HtmlControls.HtmlTextArea internalDescription;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every load, so authoring mode is checked again on each postback.
			CmsHttpContext cmsContext = CmsHttpContext.Current;
			// On a postback the text area keeps the author's posted text and the stored
			// description is not loaded over it.
			if (!this.Page.IsPostBack) 
			{
				internalDescription.InnerHtml = cmsContext.Posting.Description;
			}

			// Enable the expanded version if we are in authoring mode.
			if (WebAuthorContext.Current.Mode == WebAuthorContextMode.AuthoringNew ||
				WebAuthorContext.Current.Mode == WebAuthorContextMode.AuthoringReedit) 
			{
				// Only new and reedit authoring modes let the text area be changed; every other
				// mode shows it read-only.
				internalDescription.Disabled = false;
			}
			else
			{
				internalDescription.Disabled = true;
			}
		}

		/// <summary>
		/// Called from the save posting event, and writes the current text of the text area to the
		/// posting being saved.
		/// </summary>
		private void saveDescription(object sender, WebAuthorPostingEventArgs e)
		{
			e.Posting.Description = internalDescription.InnerHtml;
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The handler is attached on every init, because each request creates a new control,
			// and it must be attached before the author saves.
			base.OnInit(e);

			// Subscribe to the WebAuthorContext control's SavePostingEvent.
			WebAuthorContext.Current.SavePostingEvent += new Microsoft.ContentManagement.WebControls.WebAuthorPostingEventHandler(this.saveDescription);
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

namespace DrabeRen.UserControls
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
	///		Summary description for PostingDescription.
	/// </summary>
	public abstract class PostingDescription : System.Web.UI.UserControl
	{
		#region Custom Placeholders
		protected System.Web.UI.HtmlControls.HtmlTextArea internalDescription;
		#endregion

		/// <summary>
		/// The description is copied in only on the first request. On postbacks the text area keeps
		/// the posted text, so edits are not overwritten. Editing is allowed only in the
		/// AuthoringNew and AuthoringReedit modes.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			#region MCMS SETUP
			//Get the Current Context
			CmsHttpContext mcmsContext = CmsHttpContext.Current;
			#endregion
			#region INITILAIZE PLACEHOLDERS (FIRST LOAD ONLY)
			//For the first load of the page ONLY,
			//initialize the place holder into the corresponding web control.
			if(!this.Page.IsPostBack)
			{
				//Initial the html placeholder control with the correct posting desc
				internalDescription.InnerHtml =  mcmsContext.Posting.Description;
			}
			#endregion
			#region EXECUTE PLACE HOLDER RENDERING
			/// If the posting is checked out to you you will have rights to save it.
			/// However, the save button only appears to you when you are in placeholder edit mode.
			internalDescription.Disabled = 
				!(WebAuthorContext.Current.Mode == WebAuthorContextMode.AuthoringNew ||
				WebAuthorContext.Current.Mode == WebAuthorContextMode.AuthoringReedit) ;
			#endregion
		}

		/// <summary>
		/// Writes the text area content back unchanged. Whatever is in InnerHtml when the save is
		/// raised becomes the posting description.
		/// </summary>
		private void saveDescription(object sender, WebAuthorPostingEventArgs e) 
		{
			/// Save Placeholder, means to read content from html or rich editor and save it in the 
			/// Placeholder within the Publishing API. The CMS will do the actual saving.
			e.Posting.Description = internalDescription.InnerHtml;

		}
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

			// The handler is registered on every request, including postbacks, so a save raised
			// for this request reaches saveDescription.
			WebAuthorContext.Current.SavePostingEvent += new WebAuthorPostingEventHandler(saveDescription);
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

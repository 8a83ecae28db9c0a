namespace DrabeRen.UserControls
{
	using System;
	using System.Data;
	using System.Resources;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.ContentManagement.Publishing;
	using Microsoft.ContentManagement.WebControls;


	/// <summary>
	///	Summary description for HtmlHeadTags.
	/// </summary>
	public abstract class HeadTags : System.Web.UI.UserControl
	{
		#region MCMS Controls
		protected Microsoft.ContentManagement.WebControls.RobotMetaTag RobotMetaTag1;
		#endregion

		#region Local Vars
		/// <summary>
		/// HtmlEncode is used because the title is written into page markup. It needs a current
		/// posting, or reading DisplayName throws NullReferenceException.
		/// </summary>
		public string GetPageTitle() 
		{
			// While this title format works with the channel-based posting
			// pages, the better way to do this is to create a 'Page Title'
			//  or equivalent custom property off of the PCP.  
			string pagetitle = Server.HtmlEncode(((ChannelItem)CmsHttpContext.Current.Posting).DisplayName); 
			return pagetitle;
		}
		#endregion

		protected System.Web.UI.WebControls.Literal LTHeadTagsTitle;
		
		protected System.Resources.ResourceManager LocalizationResourceManager ;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Reads the "HeadTagsTitle" key. If the "DrabeRenResourceManager" entry is missing,
			// the manager is null and this line throws.
			LTHeadTagsTitle.Text = LocalizationResourceManager.GetString("HeadTagsTitle");
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

			// Assigned after base.OnInit, before Load, so Page_Load can use it.
			LocalizationResourceManager = (System.Resources.ResourceManager)Application["DrabeRenResourceManager"] ;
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

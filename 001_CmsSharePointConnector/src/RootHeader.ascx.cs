using System;


using System.Resources;


namespace CmsSharePointConnector
{
	/// <summary>
	/// Writes the localized header links of the root page.
	/// </summary>
	public abstract class RootHeader : System.Web.UI.UserControl
	{

		protected Microsoft.Web.UI.WebControls.Toolbar cmtb;
		protected System.Web.UI.WebControls.Literal LTHeaderSupport;
		protected System.Web.UI.WebControls.Literal LTHeaderSearch;
		protected System.Web.UI.WebControls.Literal LTHeaderMicrosoftHome;
		protected System.Web.UI.WebControls.Literal LTHeaderMcms;
		protected System.Web.UI.WebControls.Button McmsHomeport1;

		protected ResourceManager LocalizationResourceManager;
private void Page_Load(object sender, System.EventArgs e)
		{
			// Each key must exist in the root home resource set, or the literal gets null and
			// shows nothing.
			LTHeaderMcms.Text = LocalizationResourceManager.GetString("McmsHome");
			LTHeaderSupport.Text = LocalizationResourceManager.GetString("Support");
			LTHeaderSearch.Text = LocalizationResourceManager.GetString("Search");
			LTHeaderMicrosoftHome.Text = LocalizationResourceManager.GetString("MSHome");
			
}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

			// Set in OnInit, before Page_Load reads it. The key must match the one Global uses, or
			// the cast gives null and Page_Load fails.
			LocalizationResourceManager = (ResourceManager)Application["RootHomeResourceManager"];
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

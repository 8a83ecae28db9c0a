namespace DrabeRen
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Resources;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.Web.UI.WebControls;

	/// <summary>
	///		Summary description for RootHeader.
	/// </summary>
	public abstract class RootHeader : System.Web.UI.UserControl
	{
		#region SampleSite Controls
		protected Toolbar cmtb;
		protected System.Web.UI.WebControls.Literal LTHeaderSupport;
		protected System.Web.UI.WebControls.Literal LTHeaderSearch;
		protected System.Web.UI.WebControls.Literal LTHeaderMicrosoftHome;
		protected System.Web.UI.WebControls.Literal LTHeaderMcms;

		protected System.Web.UI.WebControls.Button McmsHomeport1;
		#endregion

		/// <summary>
		/// Shares the "RootHomeResourceManager" entry with the footer, so both read one resource
		/// set.
		/// </summary>
		protected System.Resources.ResourceManager LocalizationResourceManager;

		/// <summary>
		/// Throws NullReferenceException if the application entry was never set. A missing key
		/// yields null and an empty literal.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			LTHeaderMcms.Text = LocalizationResourceManager.GetString("McmsHome");
			LTHeaderSupport.Text = LocalizationResourceManager.GetString("Support");
			LTHeaderSearch.Text = LocalizationResourceManager.GetString("Search");
			LTHeaderMicrosoftHome.Text = LocalizationResourceManager.GetString("MSHome");
		}
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

			// Set here so it is ready before Page_Load. An entry of the wrong type makes the cast
			// throw.
			LocalizationResourceManager = (System.Resources.ResourceManager)Application["RootHomeResourceManager"] ;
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

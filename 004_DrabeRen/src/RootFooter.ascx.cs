namespace DrabeRen
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Resources;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for RootFooter.
	/// </summary>
	public abstract class RootFooter : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Literal LTFooterContactUs;
		protected System.Web.UI.WebControls.Literal LTFooterEmail;
		protected System.Web.UI.WebControls.Literal LTFooterCopyRight;
		protected System.Web.UI.WebControls.Literal LTFooterPrivacyStatement;
		protected System.Web.UI.WebControls.Literal LTFooterAccessibility;

		/// <summary>
		/// Taken from application state in OnInit, so every request shares one instance.
		/// </summary>
		protected System.Resources.ResourceManager LocalizationResourceManager ;

		/// <summary>
		/// Needs "RootHomeResourceManager" in application state. If that entry is missing, the
		/// field is null and this handler throws NullReferenceException. A missing resource key
		/// makes GetString return null, and that literal renders empty.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			LTFooterContactUs.Text = LocalizationResourceManager.GetString("ContactUs");
			LTFooterEmail.Text = LocalizationResourceManager.GetString("Email");
			LTFooterCopyRight.Text = LocalizationResourceManager.GetString("CopyRight");
			LTFooterPrivacyStatement.Text = LocalizationResourceManager.GetString("PrivacyStatement");
			LTFooterAccessibility.Text = LocalizationResourceManager.GetString("Accessibility");
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

			// Assigned after base.OnInit but before Load, which is when Page_Load first reads it.
			// The cast throws InvalidCastException if the entry holds another type.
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

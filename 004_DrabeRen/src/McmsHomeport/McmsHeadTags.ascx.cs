namespace McmsHomeport
{
	using System;
	using System.Resources;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.ContentManagement.Publishing;
	using Microsoft.ContentManagement.WebControls;


	/// <summary>
	///	Summary description for McmsHeadTags.
	/// </summary>
	public abstract class McmsHeadTags : System.Web.UI.UserControl
	{
		#region GetPageTitle
		/// <summary>
		/// Returns a fixed literal whatever the current posting is. It holds no markup characters,
		/// so it is not encoded.
		/// </summary>
		public string GetPageTitle() 
		{
			string pagetitle = "McmsHomeport";
			return pagetitle;
		}
		#endregion

		
		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#endregion


		#region  Web Form Designer generated code
		/// <summary>
		/// The only wiring here is the empty Page_Load handler.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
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

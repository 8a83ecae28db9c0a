/*
 * Renders the current channel's child channels and then its postings as a one-column HTML table of
 * links, written into the channelListing table cell during Load. Each row is prefixed with a label
 * and carries the item's encoded URL and display name. A channel with no children or postings
 * yields an empty table.
 */
namespace DrabeRen.Templates
{
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.WebControls;
using Microsoft.ContentManagement.WebControls.Design;


	/// <summary>
	///		Summary description for InternalChannelScript.
	/// </summary>
	public class InternalChannelScript : System.Web.UI.Page
	{
		#region Localized Variables
		/// <summary>
		/// Row labels, set as plain literals here. Each appears before the colon, so a subchannel
		/// row reads "Channel: " followed by its link.
		/// </summary>
		private string localizedChannelString = "Channel";
		private string localizedPostingString = "Posting";
		#endregion	
	

		#region Custom Placeholders
		//This is required by the Designer
		protected System.Web.UI.HtmlControls.HtmlTableCell channelListing;
		#endregion
		#region MCMS Controls
		//These are required by the Designer
		protected Microsoft.SharePoint.Portal.WebControls.ShowMessageToNonScriptableClients ShowMessageToNonScriptableClients1;
		protected Microsoft.SharePoint.Portal.WebControls.CustomCSSResourceElement CustomCSSResourceElement1;
		protected Microsoft.SharePoint.WebControls.Theme Theme1;
		protected Microsoft.SharePoint.Portal.WebControls.PageHeader PageHeaderID;
		protected Microsoft.SharePoint.Portal.WebControls.WebProperty WebProperty1;
		protected Microsoft.SharePoint.Portal.WebControls.CategoryProperty CategoryProperty1;
		protected Microsoft.SharePoint.Portal.WebControls.EditModeSettingsLink EditModeSettingsLink1;
		protected Microsoft.SharePoint.Portal.WebControls.PageLevelError PageLevelError;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Markup is built by appending to InnerHtml, so the opening tag must be written first
			// and the closing tag last, after both loops.
			channelListing.InnerHtml = "<table>";
			foreach (Microsoft.ContentManagement.Publishing.Channel chnl in CmsHttpContext.Current.Channel.Channels)
			{
				channelListing.InnerHtml += "<tr><td>";
				// The URL is attribute-encoded and the display name HTML-encoded, so a name such
				// as "A & B" is written as "A &amp; B" and a quote in a URL cannot end the href
				// early.
				channelListing.InnerHtml += localizedChannelString + ": <a href=\"" + HttpUtility.HtmlAttributeEncode(chnl.Url) + "\">" + HttpUtility.HtmlEncode(chnl.DisplayName) + "</a>";				
				channelListing.InnerHtml += "</td></tr>";
			}
			// Postings are listed only after every child channel.
			foreach (Microsoft.ContentManagement.Publishing.Posting post in CmsHttpContext.Current.Channel.Postings)
			{
				channelListing.InnerHtml += "<tr><td>";
				channelListing.InnerHtml += localizedPostingString + ": <a href=\"" + HttpUtility.HtmlAttributeEncode(post.Url) + "\">" + HttpUtility.HtmlEncode(post.DisplayName) + "</a>";
				channelListing.InnerHtml += "</td></tr>";
			}
			channelListing.InnerHtml += "</table>";
		}

		#region Web Form Designer generated code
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

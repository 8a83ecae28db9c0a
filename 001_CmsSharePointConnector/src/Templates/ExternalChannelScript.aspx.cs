/*
 * Renders a listing of the current CMS channel: first one row per child channel, then one row per
 * posting, each a labelled link. Page_Load builds the HTML as a string in the channelListing
 * cell's InnerHtml.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.WebControls;
using Microsoft.ContentManagement.Publishing.Extensions.Placeholders;

namespace CmsSharePointConnector.Templates
{
	public class ExternalChannelScript : Page
	{
		protected System.Web.UI.HtmlControls.HtmlTableCell channelListing;

		private void Page_Load(object sender, EventArgs e)
		{
			channelListing.InnerHtml = "<table>";
			// A child channel with Url "/a/" and DisplayName "News & Views" yields the row
			// <tr><td>Channel: <a href="/a/">News &amp; Views</a></td></tr>. A channel with no
			// children and no postings leaves just "<table></table>".
			foreach (Channel ch in CmsHttpContext.Current.Channel.Channels)
			{
				channelListing.InnerHtml += "<tr><td>" + this.localizedChannelString + ": <a href=\"" + HttpUtility.HtmlAttributeEncode(ch.Url) + "\">" + HttpUtility.HtmlEncode(ch.DisplayName) + "</a>" + "</td></tr>";
			}

			foreach (Posting posting in CmsHttpContext.Current.Channel.Postings)
			{
				channelListing.InnerHtml += "<tr><td>" + this.localizedPostingString + ": <a href=\"" + HttpUtility.HtmlAttributeEncode(posting.Url) + "\">" + HttpUtility.HtmlEncode(posting.DisplayName) + "</a>" + "</td></tr>";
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
		/// <summary>
		/// Both labels are fixed literals inserted without encoding, so they must stay valid HTML
		/// text.
		/// </summary>
		private string localizedChannelString = "Channel";
		private string localizedPostingString = "Posting";
	}
}

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.Publishing.Extensions.Placeholders;
using TelneLix;

namespace Examples
{
	/// <summary>
	/// The libraries' example: a posting's page with the breadcrumb, the summary, the media player
	/// and the localization manager, which sends a request on to the posting of the chosen culture.
	/// </summary>
	public class Default : Page
	{
		protected Literal DisplayName;
		protected Literal ImageUrl;
		protected HtmlGenericControl CleanHtml;
		private LocalizationManager localizationManager;

		protected override void OnInit(EventArgs e)
		{
			localizationManager = new LocalizationManager();
			localizationManager.CheckForLocalizedPosting();
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			DisplayName.Text = HttpUtility.HtmlEncode(localizationManager.TranslateDisplayName("Home"));
			ImageUrl.Text = HttpUtility.HtmlEncode(localizationManager.TranslateImageUrl("/images/en-us/banner.gif"));
			HtmlPlaceholder text = (HtmlPlaceholder)CmsHttpContext.Current.Posting.Placeholders["Text"];
			CleanHtml.InnerHtml = SiteUtils.CleanPlaceholderHtml(text.Html);
		}
	}
}

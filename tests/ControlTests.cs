/*
 * Builds each control in memory and renders it on a request made in this process, whose query
 * names a posting. The markup is then matched with regular expressions. The constructor restores
 * the test content so the posting paths resolve to seed data.
 */
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.UI;
using McmsSpsWebControlLibrary;
using Xunit;

namespace Tests
{
	/// <summary>The navigation and summary controls, rendered in this process on a posting's request.</summary>
	public class ControlTests
	{
		public ControlTests()
		{
			TestRequest.FreshContent();
		}

		private static string Render(Control control, string posting)
		{
			TestRequest.Start("posting=" + HttpUtility.UrlEncode(posting));
			control.Page = new Page();
			// EnsureChildControls is protected, so it is called by reflection; it makes
			// CreateChildControls run before RenderControl, since the control never goes through a
			// page lifecycle.
			typeof(Control).GetMethod("EnsureChildControls", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, null);
			StringWriter html = new StringWriter();
			control.RenderControl(new HtmlTextWriter(html));
			return html.ToString();
		}

		[Fact]
		public void BreadcrumbFromAStartChannelOutsideTheTopChannelStopsAtTheRoot()
		{
			McmsBreadcrumbControl breadcrumb = new McmsBreadcrumbControl();
			breadcrumb.ChannelName = McmsBreadcrumbControl.enumChannelNameOptions.DisplayName;
			breadcrumb.TopChannel = "/Channels/TelneLix/";
			breadcrumb.StartChannel = "/Channels/Examples/";
			// Examples lies outside TopChannel, so the trail goes from Home straight to Examples
			// and ends with the current posting as plain text.
			Assert.Matches(">Home</a></td><td [^>]*>[^<]*</td><td [^>]*><a [^>]*>Examples</a></td><td [^>]*>[^<]*</td><td [^>]*>Welcome</td>", Render(breadcrumb, "/Channels/TelneLix/Cultures/en-us/Welcome"));
		}

		[Fact]
		public void NavigationStartsAtAChannelNamedByItsDisplayNameAndLeavesOutTheHiddenPage()
		{
			McmsNavigationControl navigation = new McmsNavigationControl();
			// A display name containing & also selects the channel, and PressKit is left out of
			// the list.
			navigation.StartChannel = "External & Public";
			navigation.HiddenPage = "PressKit";
			string html = Render(navigation, "/Channels/CmsSharePointConnector/External/CompanyNews");
			Assert.Matches("^<div [^>]*><ul><li><a [^>]*>Products</a></li><li><a [^>]*>CompanyNews</a></li></ul></div>$", html);

			navigation = new McmsNavigationControl();
			navigation.StartChannel = "/Channels/TelneLix/JobPostings/";
			Assert.Matches("<li><a [^>]*>SeniorEngineer</a></li>", Render(navigation, "/Channels/TelneLix/Cultures/en-us/Welcome"));
		}

		[Fact]
		public void SummaryOfABlankChannelIsTheCurrentChannel()
		{
			McmsSummary summary = new McmsSummary();
			summary.SummaryChannel = "";
			summary.McmsPhName = "Text";
			// With seven characters the excerpt row shows Welcome, cut from the Text placeholder.
			summary.CharactersToShow = 7;
			Assert.Matches(">Welcome</a></td>\\s*</tr><tr>\\s*<td[^>]*>Welcome</td>", Render(summary, "/Channels/TelneLix/Cultures/en-us/Welcome"));
		}
	}
}

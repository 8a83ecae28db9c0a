/*
 * Checks the example pages of the served site: breadcrumb, posting summary, media player and
 * culture redirect. Each test runs on freshly restored content and reads the HTML the server
 * returns.
 */
using System;
using System.Net;
using Xunit;

namespace Tests
{
	public class ExampleTests
	{
		private const string Page = "/examples/Default.aspx?posting=";

		public ExampleTests()
		{
			Site.FreshContent();
		}

		[Fact]
		public void BreadcrumbLinksTheChannelsDownToThePosting()
		{
			Assert.Matches("<a href=\"/cms/Templates/ExternalChannelScript.aspx\\?channel=%2fChannels%2f\">Home</a></td><td [^>]*>[^<]*</td><td [^>]*><a href=\"/examples/Default.aspx\\?channel=%2fChannels%2fExamples%2f\">Examples</a></td><td [^>]*>[^<]*</td><td [^>]*>No Video &amp; Sound</td>",
				Site.Get(Page + "/Channels/Examples/NoVideo"));
		}

		[Fact]
		public void SummaryListsThePostingsInReverseWithExcerptsAndWithoutTheHiddenPage()
		{
			string page = Site.Get(Page + "/Channels/TelneLix/Cultures/en-us/Welcome");
			// BadSize is listed before NoVideo, and both excerpts are cut at 24 characters.
			Assert.Matches("<a href=\"/examples/Default.aspx\\?posting=%2fChannels%2fExamples%2fBadSize\">Bad Size</a></td>\\s*</tr><tr>\\s*<td [^>]*>The size given with this</td>\\s*</tr><tr>\\s*<td [^>]*><a href=\"/examples/Default.aspx\\?posting=%2fChannels%2fExamples%2fNoVideo\">No Video &amp; Sound</a></td>\\s*</tr><tr>\\s*<td [^>]*>This posting has no vide</td>", page);
			// Tips must not appear anywhere on the page.
			Assert.DoesNotContain("Tips", page);
		}

		[Fact]
		public void MediaPlayerTakesItsSizeFromTheAttachmentText()
		{
			Assert.Contains("width=640 height=480> <param name=\"url\" value=\"/media/welcome.wmv\">", Site.Get(Page + "/Channels/TelneLix/Cultures/en-us/Welcome"));
			// The French posting gives a different size, and the language cookie selects that
			// culture.
			Assert.Contains("width=320 height=240> <param name=\"url\" value=\"/media/bienvenue.wmv\">", Site.Get(Page + "/Channels/TelneLix/Cultures/fr-fr/Welcome", "language=fr-fr"));
			// Without a video the section is empty between the headings; removing \r makes the
			// check independent of line endings.
			Assert.Contains("<h2>Media player</h2>\n\t\n\t<h2>", Site.Get(Page + "/Channels/Examples/NoVideo").Replace("\r", ""));
			// A size that does not parse shows the FormatException message of .NET number parsing.
			Assert.Contains("<error>Input string was not in a correct format.</error>", Site.Get(Page + "/Channels/Examples/BadSize"));
		}

		[Fact]
		public void LocalizationSendsTheReaderToTheChosenCulture()
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Environment.GetEnvironmentVariable("SITE_URL") + Page + "/Channels/TelneLix/Cultures/en-us/Welcome");
			// Redirects are not followed, so the Location header of the culture redirect can be
			// read.
			request.AllowAutoRedirect = false;
			request.Headers.Add(HttpRequestHeader.Cookie, "language=fr-fr");
			// An English posting requested with a French cookie is sent to the fr-fr posting.
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				Assert.Equal("/examples/Default.aspx?posting=%2fChannels%2fTelneLix%2fCultures%2ffr-fr%2fWelcome", response.Headers[HttpResponseHeader.Location]);
			string page = Site.Get(Page + "/Channels/TelneLix/Cultures/fr-fr/Welcome", "language=fr-fr");
			// Display names and image URLs are translated, and the cleaned HTML turns paragraphs
			// into line breaks.
			Assert.Contains("Display name of Home: Home Page</p>", page);
			Assert.Contains("Image URL: /images/fr-fr/banner.gif</p>", page);
			Assert.Contains("<div id=\"CleanHtml\">Bienvenue sur le site d'exemple.<br></div>", page);
		}
	}
}

/*
 * Unit tests that run the TelneLix library in this process against a test copy of the content.
 * TestRequest resets that copy and sets HttpContext.Current to a request built by hand, which the
 * localization manager, site utilities and publishing event handlers then read. Tests run one at a
 * time because they share the static current context and the single content file. After a handler
 * call changes content, a new request is started before the asserts, so lookups go through a new
 * context.
 */
using System;
using System.IO;
using System.Threading;
using System.Web;
using System.Xml;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.Publishing.Events;
using TelneLix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>A request in this process on a fresh test copy of the seed content.</summary>
	public static class TestRequest
	{
		public const string Job = "/Channels/TelneLix/JobPostings/SeniorEngineer";

		/// <summary>
		/// The content file's setting is read before any request: under Mono a request's
		/// configuration is read as a web application's, rooted here.
		/// </summary>
		static TestRequest()
		{
			// Guards FreshContent, which overwrites this file, against replacing anything but the
			// test copy.
			Assert.EndsWith("test-content.xml", CmsContext.ContentFile);
			// TrimEnd then one appended slash gives the base directory with exactly one trailing
			// slash.
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/");
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			AppDomain.CurrentDomain.SetData(".hostingVirtualPath", "/");
			AppDomain.CurrentDomain.SetData(".hostingInstallDir", "/usr/lib/mono/4.5");
		}

		public static void FreshContent()
		{
			// Overwrites the content file with the seed from the test output folder; the true flag
			// allows replacing an existing file.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.xml"), CmsContext.ContentFile, true);
		}

		public static HttpResponse Start(string query, string language = null)
		{
			// The URL is fixed; the query string carries the posting path, as a page request
			// would.
			HttpRequest request = new HttpRequest("", "http://localhost/page.aspx", query);
			if (language != null)
				request.Cookies.Add(new HttpCookie("language", language));
			HttpResponse response = new HttpResponse(new StringWriter());
			// Code that reads HttpContext.Current afterwards sees this request and response until
			// the next Start.
			HttpContext.Current = new HttpContext(request, response);
			return response;
		}

		public static Posting Posting(string path)
		{
			// A path that names a channel makes this cast throw, while a null lookup result stays
			// null.
			return (Posting)CmsHttpContext.Current.Searches.GetByPath(path);
		}
	}

	public class LocalizationManagerTests
	{
		public LocalizationManagerTests()
		{
			TestRequest.FreshContent();
		}

		[Fact]
		public void WithoutCookieTheLanguageIsEnUsAndTheCookieIsWritten()
		{
			HttpResponse response = TestRequest.Start("");
			LocalizationManager manager = new LocalizationManager();
			Assert.Equal("en-us", manager.CurrentLanguage);
			// The manager writes the default language back as a cookie on the response.
			Assert.Equal("en-us", response.Cookies["language"].Value);
		}

		[Fact]
		public void TheCookieSetsTheThreadCulture()
		{
			TestRequest.Start("", "fr-fr");
			LocalizationManager manager = new LocalizationManager();
			Assert.Equal("fr-fr", manager.CurrentLanguage);
			// The cookie value fr-fr yields culture names in .NET's fr-FR form for both cultures.
			Assert.Equal("fr-FR", Thread.CurrentThread.CurrentCulture.Name);
			Assert.Equal("fr-FR", Thread.CurrentThread.CurrentUICulture.Name);
		}

		private static string RedirectOf(string postingPath, string language)
		{
			// The request always carries a fr-fr cookie; only the language argument varies.
			HttpResponse response = TestRequest.Start("posting=" + HttpUtility.UrlEncode(postingPath), "fr-fr");
			try
			{
				// A redirect ends the response by throwing ThreadAbortException, and ResetAbort
				// cancels it so the location can be returned; the result is null when no redirect
				// was issued.
				new LocalizationManager().CheckForLocalizedPosting(language);
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
			}
			return response.RedirectLocation;
		}

		[Fact]
		public void CheckForLocalizedPostingRedirectsToTheChosenCulture()
		{
			string location = RedirectOf("/Channels/TelneLix/Cultures/en-us/Welcome", "fr-fr");
			Assert.Contains("posting=" + HttpUtility.UrlEncode("/Channels/TelneLix/Cultures/fr-fr/Welcome"), location);
		}

		[Fact]
		public void CheckForLocalizedPostingStaysWithoutAPostingInThatCultureOrACultureFolder()
		{
			// No de-de posting exists, en-us is already the posting's culture, and the job posting
			// is in no culture folder, so none of the three redirects.
			Assert.Null(RedirectOf("/Channels/TelneLix/Cultures/en-us/Welcome", "de-de"));
			Assert.Null(RedirectOf("/Channels/TelneLix/Cultures/en-us/Welcome", "en-us"));
			Assert.Null(RedirectOf(TestRequest.Job, "fr-fr"));
		}

		[Fact]
		public void TranslateImageUrlPutsTheLanguageInPlaceOfEnUs()
		{
			TestRequest.Start("", "fr-fr");
			// The en-us path segment becomes the cookie's language.
			Assert.Equal("/img/fr-fr/logo.gif", new LocalizationManager().TranslateImageUrl("/img/en-us/logo.gif"));
		}

		[Fact]
		public void TranslateDisplayNameFallsBackToTheName()
		{
			TestRequest.Start("");
			LocalizationManager manager = new LocalizationManager();
			// Home has a translated display name; Careers has none and comes back unchanged.
			Assert.Equal("Home Page", manager.TranslateDisplayName("Home"));
			Assert.Equal("Careers", manager.TranslateDisplayName("Careers"));
		}
	}

	public class SiteUtilsTests
	{
		public SiteUtilsTests()
		{
			TestRequest.FreshContent();
			TestRequest.Start("");
		}

		[Fact]
		public void GetChannelFindsOnlyChannels()
		{
			Assert.Equal("/Channels/TelneLix/News/", SiteUtils.GetChannel("/Channels/TelneLix/News/").Path);
			// A missing path and a posting path both give null rather than throwing.
			Assert.Null(SiteUtils.GetChannel("/Channels/Nowhere/"));
			Assert.Null(SiteUtils.GetChannel(TestRequest.Job));
		}

		[Fact]
		public void GetTemplateFindsOnlyTemplates()
		{
			Assert.NotNull(SiteUtils.GetTemplate("/Templates/DrabeRen/Internal Content/Job Posting"));
			Assert.Null(SiteUtils.GetTemplate("/Templates/None"));
			// A channel path is not a template, so it gives null too.
			Assert.Null(SiteUtils.GetTemplate("/Channels/TelneLix/"));
		}

		[Fact]
		public void CleanPlaceholderHtmlTurnsParagraphsIntoBreaks()
		{
			// Opening p tags in either case are dropped, closing ones become <br>, and ~LT~ and
			// ~GT~ turn back into angle brackets, so <p>a</p> gives a<br>.
			Assert.Equal("a<br>b<br><i>c</i>", SiteUtils.CleanPlaceholderHtml("<p>a</p><P>b</P>~LT~i~GT~c~LT~/i~GT~"));
		}
	}

	public class PublishingEventsTests
	{
		/// <summary>
		/// On a Unix file system this is a relative path: a folder named c: under the working
		/// directory.
		/// </summary>
		private const string Export = "c:/JobPostingsForSyndication/";

		public PublishingEventsTests()
		{
			TestRequest.FreshContent();
			TestRequest.Start("");
		}

		private static void Reload()
		{
			// Starts a new request; tests call it after changes so that later lookups go through a
			// new context.
			TestRequest.Start("");
		}

		[Fact]
		public void SyncCustomPropertiesCopiesThePlaceholderValuesOfTelneLixJobPostingsOnly()
		{
			Posting job = TestRequest.Posting(TestRequest.Job);
			// Placeholder values go into the TelneLix job's properties; the same call on the
			// DrabeRen copy must change nothing.
			PublishingEvents.SyncCustomProperties(job, new ChangingEventArgs(job, CmsHttpContext.Current));
			Posting intranet = TestRequest.Posting("/Channels/DrabeRen/JobPostings/SeniorEngineer");
			PublishingEvents.SyncCustomProperties(intranet, new ChangingEventArgs(intranet, CmsHttpContext.Current));
			Reload();
			job = TestRequest.Posting(TestRequest.Job);
			Assert.Equal("Sales", job.CustomProperties["Division"].Value);
			Assert.Equal("R-1001", job.CustomProperties["Requisition"].Value);
			Assert.Equal("Engineering", TestRequest.Posting("/Channels/DrabeRen/JobPostings/SeniorEngineer").CustomProperties["Division"].Value);

			// From a request on another posting, a property the placeholder lacks keeps the job's own value.
			TestRequest.Start("posting=" + HttpUtility.UrlEncode("/Channels/DrabeRen/JobPostings/SeniorEngineer"));
			job = TestRequest.Posting(TestRequest.Job);
			((Microsoft.ContentManagement.Publishing.Extensions.Placeholders.XmlPlaceholder)job.Placeholders["Custom Properties"]).XmlAsString = "<customProperties><Division>Marketing</Division></customProperties>";
			PublishingEvents.SyncCustomProperties(job, new ChangingEventArgs(job, CmsHttpContext.Current));
			Reload();
			job = TestRequest.Posting(TestRequest.Job);
			Assert.Equal("Marketing", job.CustomProperties["Division"].Value);
			Assert.Equal("Europe", job.CustomProperties["Geography"].Value);
		}

		[Fact]
		public void IsApprovedOnlyForApprovedPostings()
		{
			Posting job = TestRequest.Posting(TestRequest.Job);
			// A posting counts as approved only after Approve, and its channel does not count.
			Assert.False(PublishingEvents.IsApproved(job, new ChangedEventArgs(job, CmsHttpContext.Current)));
			job.Approve();
			Assert.True(PublishingEvents.IsApproved(job, new ChangedEventArgs(job, CmsHttpContext.Current)));
			Channel channel = job.Parent;
			Assert.False(PublishingEvents.IsApproved(channel, new ChangedEventArgs(channel, CmsHttpContext.Current)));
		}

		[Fact]
		public void SyndicateJobPostingsWritesTheExportDocument()
		{
			// The export folder is made first, and the file is named by the posting's Guid.
			Directory.CreateDirectory(Export);
			Posting job = TestRequest.Posting(TestRequest.Job);
			string file = Export + job.Guid + ".xml";
			// Deleting any old file makes the Load below depend on this call.
			File.Delete(file);
			PublishingEvents.SyndicateJobPostings(job, new ChangedEventArgs(job, CmsHttpContext.Current));
			XmlDocument export = new XmlDocument();
			export.Load(file);
			XmlElement root = export.DocumentElement;
			Assert.Equal("SeniorEngineer", root.GetAttribute("name"));
			Assert.Equal("Senior Engineer (R&amp;D)", root.GetAttribute("displayName"));
			// The values are the posting's custom properties; Requisition has none and gives an
			// empty element.
			Assert.Equal("Engineering", root["division"].InnerText);
			Assert.Equal("Americas", root["geography"].InnerText);
			Assert.Equal("Technical", root["jobCategory"].InnerText);
			Assert.Equal("", root["requisitionID"].InnerText);
			// The description is stored HTML-encoded once inside the element text.
			Assert.Equal(HttpUtility.HtmlEncode("<p>Design & build <b>services</b>.</p>"), root["description"].InnerText);
		}

		[Fact]
		public void SyndicateJobPostingsWritesNothingWhenACustomPropertyIsMissing()
		{
			XmlDocument content = new XmlDocument();
			content.Load(CmsContext.ContentFile);
			XmlNode location = content.SelectSingleNode("//template[@path='/Templates/TelneLix/External Content/Job Posting']/customProperty[@name='Location']");
			// Removing Location from the job template's custom properties and saving leaves the
			// posting without that property.
			location.ParentNode.RemoveChild(location);
			content.Save(CmsContext.ContentFile);
			Reload();
			Directory.CreateDirectory(Export);
			Posting job = TestRequest.Posting(TestRequest.Job);
			File.Delete(Export + job.Guid + ".xml");
			PublishingEvents.SyndicateJobPostings(job, new ChangedEventArgs(job, CmsHttpContext.Current));
			// With one property missing, no export file is written at all.
			Assert.False(File.Exists(Export + job.Guid + ".xml"));
		}

		[Fact]
		public void CrossPostToIntranetReplacesTheIntranetCopyAndApprovesIt()
		{
			Posting job = TestRequest.Posting(TestRequest.Job);
			// The copy must carry this changed value.
			job.CustomProperties["Location"].Value = "Dublin";
			PublishingEvents.CrossPostToIntranet(job, new ChangedEventArgs(job, CmsHttpContext.Current));
			Reload();
			PostingCollection copies = SiteUtils.GetChannel("/Channels/DrabeRen/JobPostings/").Postings;
			// The existing intranet copy is replaced, not joined by a second one.
			Assert.Equal(1, copies.Count);
			Posting copy = copies["SeniorEngineer"];
			Assert.Equal("Senior Engineer (R&D)", copy.DisplayName);
			// The copy gets the intranet template and is approved, but it has a Guid of its own.
			Assert.Equal("/Templates/DrabeRen/Internal Content/Job Posting", copy.Template.Path);
			Assert.Equal(PostingState.Approved, copy.State);
			Assert.Equal("Dublin", copy.CustomProperties["Location"].Value);
			Assert.NotEqual(job.Guid, copy.Guid);
		}

		[Fact]
		public void CrossPostToIntranetCopiesPressReleasesToIntranetNews()
		{
			Posting release = TestRequest.Posting("/Channels/TelneLix/News/AnnualReport");
			PublishingEvents.CrossPostToIntranet(release, new ChangedEventArgs(release, CmsHttpContext.Current));
			Reload();
			Posting copy = SiteUtils.GetChannel("/Channels/DrabeRen/News/").Postings["AnnualReport"];
			Assert.Equal("/Templates/DrabeRen/Internal Content/Press Release Document", copy.Template.Path);
			// Press Release Document maps to its intranet template, and the Document placeholder's
			// HTML is copied.
			Assert.Equal("<p>Report body.</p>", ((Microsoft.ContentManagement.Publishing.Extensions.Placeholders.HtmlPlaceholder)copy.Placeholders["Document"]).Html);
		}

		[Fact]
		public void CrossPostToIntranetIgnoresOtherTemplatesAndChannels()
		{
			Posting job = TestRequest.Posting(TestRequest.Job);
			// A connected posting with the job template, but under News.
			Posting elsewhere = SiteUtils.GetChannel("/Channels/TelneLix/News/").CreateConnectedPosting(job.Template, job);
			Posting intranet = TestRequest.Posting("/Channels/DrabeRen/JobPostings/SeniorEngineer");
			PublishingEvents.CrossPostToIntranet(elsewhere, new ChangedEventArgs(elsewhere, CmsHttpContext.Current));
			PublishingEvents.CrossPostToIntranet(intranet, new ChangedEventArgs(intranet, CmsHttpContext.Current));
			Reload();
			// Neither call changes the intranet copy or adds to intranet News.
			Assert.Equal("Senior Engineer (old copy)", TestRequest.Posting("/Channels/DrabeRen/JobPostings/SeniorEngineer").DisplayName);
			Assert.Equal(0, SiteUtils.GetChannel("/Channels/DrabeRen/News/").Postings.Count);
		}
	}
}

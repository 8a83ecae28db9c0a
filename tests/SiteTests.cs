/*
 * HTTP helpers for the served sites, and page-level tests built on them. Before each test the seed
 * file is copied over the one the server reads, and it may then be edited node by node between
 * requests. Pages are fetched as strings, optionally with a cookie. A postback is rebuilt from a
 * fetched page: its form fields are scraped from the HTML, the event target and any overrides are
 * set, and the whole is posted back, so the server sees what a browser would send.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	/// <summary>The sites the test command serves, at SITE_URL, on REPO_ROOT/run/content.xml.</summary>
	public static class Site
	{
		/// <summary>
		/// The external job posting, viewed through the intranet job template.
		/// </summary>
		public const string JobPosting = "/drabe/Templates/JobPosting.aspx?posting=/Channels/TelneLix/JobPostings/SeniorEngineer";

		public static void FreshContent()
		{
			string root = Environment.GetEnvironmentVariable("REPO_ROOT");
			// Overwrites any earlier run/content.xml, so edits from a previous test are gone.
			File.Copy(Path.Combine(root, "stubs/ContentManagement/content.xml"), Path.Combine(root, "run/content.xml"), true);
		}

		/// <summary>Sets the text of the node that the XPath finds in the served content.</summary>
		public static void Edit(string xpath, string text)
		{
			string file = Path.Combine(Environment.GetEnvironmentVariable("REPO_ROOT"), "run/content.xml");
			System.Xml.XmlDocument content = new System.Xml.XmlDocument();
			content.Load(file);
			// A path that finds nothing throws here. For an attribute the text becomes its value;
			// for an element it replaces the children and is escaped when saved.
			content.SelectSingleNode(xpath).InnerText = text;
			content.Save(file);
		}

		public static string Get(string url, string cookie = null)
		{
			using (WebClient client = new WebClient())
			{
				if (cookie != null)
					client.Headers.Add(HttpRequestHeader.Cookie, cookie);
				// DownloadString throws WebException on an error status, which fails the test.
				return client.DownloadString(Environment.GetEnvironmentVariable("SITE_URL") + url);
			}
		}

		/// <summary>
		/// Like a click on a postback link: the page's form as a browser sends it (every named input, text area
		/// and selected option that is not disabled) with the event target set, then the given fields over it.
		/// </summary>
		public static string PostBack(string url, string page, string target, params string[] fields)
		{
			System.Collections.Specialized.NameValueCollection form = new System.Collections.Specialized.NameValueCollection();
			// Only the first form is read, from its opening tag to the nearest closing tag.
			string body = Regex.Match(page, "<form\\b.*?</form>", RegexOptions.Singleline).Value;
			// Three alternatives: group 1 holds an input's attributes, groups 2 and 3 a text
			// area's attributes and text, and groups 4 and 5 a select's attributes and options.
			foreach (Match control in Regex.Matches(body, "<input\\b([^>]*)>|<textarea\\b([^>]*)>(.*?)</textarea>|<select\\b([^>]*)>(.*?)</select>", RegexOptions.Singleline))
			{
				// Only the matched alternative's attribute group is non-empty, so joining all
				// three gives that control's attributes.
				string attributes = control.Groups[1].Value + control.Groups[2].Value + control.Groups[4].Value;
				string name = Attribute(attributes, "name");
				// Unnamed and disabled controls are not part of a browser's submission.
				if (name == null || Regex.IsMatch(attributes, "\\sdisabled\\b"))
					continue;
				if (control.Groups[3].Success)
					form[name] = WebUtility.HtmlDecode(Regex.Replace(control.Groups[3].Value, "^\\r?\\n", ""));
				else if (control.Groups[5].Success)
				{
					MatchCollection options = Regex.Matches(control.Groups[5].Value, "<option\\b([^>]*)>(.*?)</option>", RegexOptions.Singleline);
					foreach (Match option in options)
						if (Regex.IsMatch(option.Groups[1].Value, "\\sselected\\b") || form[name] == null)
							form[name] = WebUtility.HtmlDecode(Attribute(option.Groups[1].Value, "value") ?? option.Groups[2].Value);
				}
				else
				{
					// An input with no type counts as text, and types are compared in lower case.
					string type = (Attribute(attributes, "type") ?? "text").ToLowerInvariant();
					// Unchecked boxes and radio buttons send nothing.
					if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(attributes, "\\schecked\\b"))
						continue;
					// Button-like and file inputs send nothing; every other input, hidden fields
					// included, sends its value.
					if (type != "submit" && type != "button" && type != "image" && type != "reset" && type != "file")
						form[name] = WebUtility.HtmlDecode(Attribute(attributes, "value") ?? (type == "checkbox" || type == "radio" ? "on" : ""));
				}
			}
			// Set after scraping, so it replaces any __EVENTTARGET hidden field the page holds.
			form["__EVENTTARGET"] = target;
			// Fields come in name, value pairs and override scraped values; an odd count throws on
			// the last name.
			for (int i = 0; i < fields.Length; i += 2)
				form[fields[i]] = fields[i + 1];
			using (WebClient client = new WebClient())
				return System.Text.Encoding.UTF8.GetString(client.UploadValues(Environment.GetEnvironmentVariable("SITE_URL") + url, form));
		}

		private static string Attribute(string attributes, string name)
		{
			// Only double-quoted attributes preceded by whitespace are found; any other form gives
			// null.
			Match value = Regex.Match(attributes, "\\s" + name + "=\"([^\"]*)\"");
			return value.Success ? value.Groups[1].Value : null;
		}
	}

	public class PageTests
	{
		public PageTests()
		{
			Site.FreshContent();
		}

		[Fact]
		public void ConnectorChannelScriptsListSubChannelsAndPostingsAsEncodedLinks()
		{
			// Sub-channel links carry the path URL-encoded and the display name HTML-encoded.
			string external = Site.Get("/cms/Templates/ExternalChannelScript.aspx?channel=/Channels/CmsSharePointConnector/");
			Assert.Contains("Channel: <a href=\"/cms/Templates/ExternalChannelScript.aspx?channel=%2fChannels%2fCmsSharePointConnector%2fExternal%2f\">External &amp; Public</a>", external);
			string internalScript = Site.Get("/cms/Templates/InternalChannelScript.aspx?channel=/Channels/CmsSharePointConnector/Internal/");
			Assert.Contains("Posting: <a href=\"/cms/Templates/InternalNews.aspx?posting=%2fChannels%2fCmsSharePointConnector%2fInternal%2fStaffNews\">Staff News</a>", internalScript);
		}

		[Fact]
		public void IntranetChannelScriptListsChannelsAndPostings()
		{
			Assert.Contains("Channel: <a href=\"/drabe/Templates/InternalChannelScript.aspx?channel=%2fChannels%2fTelneLix%2fJobPostings%2f\">Job Postings</a>", Site.Get("/drabe/Templates/InternalChannelScript.aspx?channel=/Channels/TelneLix/"));
			Assert.Contains("Posting: <a href=\"/drabe/Templates/JobPosting.aspx?posting=%2fChannels%2fDrabeRen%2fJobPostings%2fSeniorEngineer\">Senior Engineer (old copy)</a>", Site.Get("/drabe/Templates/InternalChannelScript.aspx?channel=/Channels/DrabeRen/JobPostings/"));
			// Markup and an ampersand are written into display names to check that they are shown
			// as text.
			Site.Edit("//channel[@name='DrabeRen']/channel[@name='JobPostings']/@displayName", "Jobs <i>new</i> & open");
			Site.Edit("//posting[@guid='{6F1C2A10-0004-4000-8000-000000000001}']/@displayName", "Engineer <b>now</b>");
			string listing = Site.Get("/drabe/Templates/InternalChannelScript.aspx?channel=/Channels/DrabeRen/");
			Assert.Contains("JobPostings%2f\">Jobs &lt;i&gt;new&lt;/i&gt; &amp; open</a>", listing);
			// The CATID in the request is appended to posting links as &amp;CATID.
			Assert.Contains("SeniorEngineer&amp;CATID=1\">Engineer &lt;b&gt;now&lt;/b&gt;</a>", Site.Get("/drabe/Templates/InternalChannelScript.aspx?channel=/Channels/DrabeRen/JobPostings/&CATID=1"));
		}

		[Theory]
		[InlineData("ExternalNews.aspx?posting=/Channels/CmsSharePointConnector/External/CompanyNews")]
		[InlineData("ExternalPressRelease.aspx?posting=/Channels/CmsSharePointConnector/External/PressKit")]
		[InlineData("InternalNews.aspx?posting=/Channels/CmsSharePointConnector/Internal/StaffNews")]
		[InlineData("InternalPressRelease.aspx?posting=/Channels/CmsSharePointConnector/Internal/PartnerRelease")]
		public void ConnectorPostingPagesShowTheMetadataBlockOnlyWhileAuthoring(string page)
		{
			// The metadata block is absent when not authoring, and both authoring modes show its
			// description cells.
			Assert.DoesNotContain("id=\"metaData\"", Site.Get("/cms/Templates/" + page + "&mode=PresentationUnpublished"));
			foreach (string mode in new[] { "AuthoringNew", "AuthoringReedit" })
			{
				string authoring = Site.Get("/cms/Templates/" + page + "&mode=" + mode);
				Assert.Contains("<td id=\"summaryImageDesc\">The image shown beside the summary of this page.</td>", authoring);
				Assert.Contains("<td id=\"descriptionDesc\">A short description of this page, shown in listings.</td>", authoring);
			}
		}

		[Fact]
		public void ConnectorInternalPagesShowThePlaceholders()
		{
			string news = Site.Get("/cms/Templates/InternalNews.aspx?posting=/Channels/CmsSharePointConnector/Internal/StaffNews");
			Assert.Contains("<b>Office opens</b>", news);
			Assert.Contains("<img src=\"/img/office.png\" alt=\"office\">", news);
			Assert.Contains("<p>Our new office is open.</p>", news);
			string release = Site.Get("/cms/Templates/InternalPressRelease.aspx?posting=/Channels/CmsSharePointConnector/Internal/PartnerRelease");
			foreach (string html in new[] { "<b>Partner deal</b>", "<img src=\"/img/sign.png\" alt=\"sign\">", "Signing day", "By the press office", "<p>A new partner.</p>", "<p>We signed a deal.</p>" })
				Assert.Contains(html, release);
		}

		[Fact]
		public void JobPostingShowsTitleCustomPropertiesAndJobDetails()
		{
			// The intranet copy has its own custom property values, such as Marketing for
			// Division, which differ from the external job's.
			string page = Site.Get("/drabe/Templates/JobPosting.aspx?posting=/Channels/DrabeRen/JobPostings/SeniorEngineer");
			Assert.Contains("<span id=\"TitleLabel\">Senior Engineer (old copy)</span>", page);
			// Custom property cells are padded with &nbsp;, so an empty Requisition Number still
			// shows one.
			Assert.Matches("&nbsp;Division</td><td [^>]*>&nbsp;Marketing</td>", page);
			Assert.Matches("&nbsp;Geography</td><td [^>]*>&nbsp;Americas</td>", page);
			Assert.Matches("&nbsp;Requisition Number</td><td [^>]*>&nbsp;</td>", page);
			Assert.Matches("Salary</td><td [^>]*>Competitive</td>", page);
			Assert.Contains("<p>Design & build <b>services</b>.</p>", page);
			Assert.Contains("<p>Own the build.</p>", page);

			// Markup in a job detail is shown as text.
			Site.Edit("//posting[@guid='{6F1C2A10-0004-4000-8000-000000000001}']/placeholder[@name='Job Details']", "<jobDetails><Hours>&lt;i&gt;Full&lt;/i&gt; time &amp;amp; more</Hours></jobDetails>");
			Assert.Matches("Hours</td><td [^>]*>&lt;i&gt;Full&lt;/i&gt; time &amp; more</td>", Site.Get("/drabe/Templates/JobPosting.aspx?posting=/Channels/DrabeRen/JobPostings/SeniorEngineer"));
		}

		[Fact]
		public void PressReleasePagesShowThePlaceholders()
		{
			string release = Site.Get("/drabe/Templates/PressRelease.aspx?posting=/Channels/TelneLix/News/Results");
			Assert.Contains("<b>Results announced</b>", release);
			Assert.Contains("<p>Revenue grew.</p>", release);
			string document = Site.Get("/drabe/Templates/PressReleaseDoc.aspx?posting=/Channels/TelneLix/News/AnnualReport");
			Assert.Contains("<p>The year in review.</p>", document);
			Assert.Contains("<p>Report body.</p>", document);
		}

		[Fact]
		public void HeadersAndFootersShowTheirResourceStrings()
		{
			string connector = Site.Get("/cms/Templates/InternalChannelScript.aspx?channel=/Channels/CmsSharePointConnector/Internal/");
			string intranet = Site.Get("/drabe/Templates/InternalChannelScript.aspx?channel=/Channels/DrabeRen/");
			// Both header versions show the same resource strings; only the intranet page is
			// checked for the footer.
			foreach (string page in new[] { connector, intranet })
				Assert.Matches("Content Home \\|\\s+Support \\|\\s+Search \\|\\s+Company Home", page);
			Assert.Matches("Contact Us \\|\\s+Email \\|\\s+Copyright 2026 \\|\\s+Privacy Statement \\|\\s+Accessibility", intranet);
		}

		[Fact]
		public void ExternalHeadersMarkTheCurrentChannel()
		{
			string[] pages = {
				Site.Get("/cms/Templates/ExternalNews.aspx?posting=/Channels/CmsSharePointConnector/External/CompanyNews"),
				Site.Get("/cms/Templates/ExternalChannelScript.aspx?channel=/Channels/CmsSharePointConnector/External/")
			};
			foreach (string page in pages)
			{
				// Both a posting page and a channel page in the External channel mark that channel
				// as selected.
				Assert.Contains("<span class=selectedTopChannel>External &amp; Public</span>", page);
				Assert.Contains("<span class=nonselectedTopChannel>Internal</span>", page);
			}
		}

		[Fact]
		public void LeftNavigationExpandsAlongTheCurrentChannel()
		{
			string page = Site.Get("/cms/Templates/ExternalChannelScript.aspx?channel=/Channels/CmsSharePointConnector/External/Products/");
			// The branch down to the current channel is open, while TelneLix is closed, its link
			// followed directly by </li>.
			Assert.Matches(">CmsSharePointConnector</a><ul><li><a [^>]*>External</a><ul><li><a [^>]*>Products</a></li><li><a [^>]*>CompanyNews</a>", page);
			Assert.Matches(">TelneLix</a></li>", page);
		}

		[Fact]
		public void HeadTagsWriteTheTitleAndTheResourceString()
		{
			string job = Site.Get(Site.JobPosting);
			// The title is the posting's display name, HTML-encoded.
			Assert.Contains("<title>Senior Engineer (R&amp;D)</title>", job);
			Assert.Contains("Intranet Portal", job);
			string news = Site.Get("/cms/Templates/ExternalNews.aspx?posting=/Channels/CmsSharePointConnector/External/CompanyNews");
			Assert.Contains("<title>Company News &amp; Views</title>", news);
			Assert.Contains("SharePoint Connector", news);
			// A request with no channel gives the title McmsHomeport.
			Assert.Contains("<title>McmsHomeport</title>", Site.Get("/drabe/Templates/InternalChannelScript.aspx"));
		}

		[Fact]
		public void UnpublishedModeShowsTheConsoleActions()
		{
			// The plain view has no console actions.
			Assert.DoesNotContain("SubmitAction", Site.Get(Site.JobPosting));
			string page = Site.Get(Site.JobPosting + "&mode=PresentationUnpublished");
			Assert.Contains("<span>Saved</span>", page);
			Assert.Contains(">SwitchToAuthoringReeditAction</a>", page);
			// Approve renders as a __doPostBack link whose target is the name that Click and
			// PostBack send as __EVENTTARGET.
			Assert.Contains("__doPostBack(&#39;CmsSpsConsole1$ApproveAction1&#39;", page);
		}

		[Fact]
		public void PostingDescriptionIsReadOnlyOutsideAuthoring()
		{
			// Outside authoring the description text area is disabled; in reedit mode it is
			// editable.
			Assert.Contains("rows=\"3\" disabled=\"disabled\">Build & run the services.</textarea>", Site.Get(Site.JobPosting));
			Assert.Contains("rows=\"3\">About Company News & Views</textarea>", Site.Get("/cms/Templates/ExternalNews.aspx?posting=/Channels/CmsSharePointConnector/External/CompanyNews&mode=AuthoringReedit"));
		}
	}
}

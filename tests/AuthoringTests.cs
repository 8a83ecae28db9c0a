/*
 * Drives the served site end to end through its authoring console. Each test restores the seed
 * content, fetches or posts back a page, then checks the returned HTML and the content file the
 * site saved. Click imitates a console button: it fetches the page and posts that page's own form
 * back with the event target CmsSpsConsole1$ plus the action name. The postback therefore carries
 * the current field values, with any given fields on top. Approval tests also read the syndication
 * export the site writes under REPO_ROOT/run.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

namespace Tests
{
	public class AuthoringTests
	{
		private const string Unpublished = Site.JobPosting + "&mode=PresentationUnpublished";
		private static readonly string Root = Environment.GetEnvironmentVariable("REPO_ROOT");

		public AuthoringTests()
		{
			// Saves, approvals and cross-posts change run/content.xml, so each test starts again
			// from the seed.
			Site.FreshContent();
		}

		private static XmlDocument Content()
		{
			XmlDocument content = new XmlDocument();
			// Reads the file the server saved to, so asserts see what was stored rather than what
			// a page shows.
			content.Load(Path.Combine(Root, "run/content.xml"));
			return content;
		}

		private static string Click(string url, string action, params string[] fields)
		{
			return Site.PostBack(url, Site.Get(url), "CmsSpsConsole1$" + action, fields);
		}

		[Fact]
		public void TheConsoleAndThePageLinksCarryTheCatId()
		{
			// CATID arrives encoded as a%26b and must stay encoded in every generated link, with
			// the separating & written as &amp; in the HTML.
			string connector = Site.Get("/cms/Templates/ExternalNews.aspx?posting=/Channels/CmsSharePointConnector/External/CompanyNews&mode=PresentationUnpublished&CATID=a%26b");
			Assert.Contains("mode=PresentationUnpublished&amp;CATID=a%26b\">CreateNewPageAction</a>", connector);
			Assert.Contains("%2fExternal%2fProducts%2f&amp;CATID=a%26b\"", connector);
			string intranet = Site.Get(Unpublished + "&CATID=a%26b");
			Assert.Contains("mode=AuthoringReedit&amp;CATID=a%26b\">SwitchToAuthoringReeditAction</a>", intranet);
			foreach (string action in new[] { "CreateNewPageAction", "CreateConnectedPageAction", "GoToConnectedAction", "CopyAction", "MoveAction" })
				Assert.Contains("mode=PresentationUnpublished&amp;CATID=a%26b\">" + action + "</a>", intranet);
			// Save and exit returns a form whose action leads back to the unpublished view with
			// the same CATID.
			string exit = Click("/cms/Templates/ExternalNews.aspx?posting=/Channels/CmsSharePointConnector/External/CompanyNews&mode=AuthoringReedit&CATID=7", "AuthoringReeditSaveAndExitAction1");
			Assert.Contains("action=\"ExternalNews.aspx?posting=%2fChannels%2fCmsSharePointConnector%2fExternal%2fCompanyNews&amp;mode=PresentationUnpublished&amp;CATID=7\"", exit);
		}

		[Theory]
		[InlineData("/cms/Templates/InternalNews.aspx?posting=/Channels/CmsSharePointConnector/Internal/StaffNews")]
		[InlineData(Site.JobPosting)]
		public void SavingStoresTheEditedDescription(string page)
		{
			// The postback's page shows an editable text area with the new text, while a fresh
			// plain view shows it disabled, so the value was stored.
			string edited = Click(page + "&mode=AuthoringReedit", "AuthoringReeditSaveAction1", "PostingDescription1$internalDescription", "Revised summary");
			Assert.Contains("rows=\"3\">Revised summary</textarea>", edited);
			Assert.Contains("disabled=\"disabled\">Revised summary</textarea>", Site.Get(page));
		}

		[Fact]
		public void CustomPropertiesAreEditedThroughTheXmlPlaceholder()
		{
			string reedit = Site.Get(Site.JobPosting + "&mode=AuthoringReedit");
			Assert.Contains("<option selected=\"selected\" value=\"Sales\">Sales</option>", reedit);
			Assert.Contains("value=\"Ann Lee\" name=\"CustomProperties1$propTextBoxHiring Manager\"", reedit);
			Site.PostBack(Site.JobPosting + "&mode=AuthoringReedit", reedit, "CmsSpsConsole1$AuthoringReeditSaveAction1", "CustomProperties1$propDDListDivision", "Marketing", "CustomProperties1$propTextBoxLocation", "Cork & Co");
			// InnerText removes the file's own escaping, leaving the placeholder's XML as stored;
			// there the ampersand entered in Cork & Co appears as &amp;amp;.
			string xml = Content().SelectSingleNode("//posting[@guid='{6F1C2A10-0002-4000-8000-000000000001}']/placeholder[@name='Custom Properties']").InnerText;
			Assert.Contains("<Division>Marketing</Division>", xml);
			Assert.Contains("<Location>Cork &amp;amp; Co</Location>", xml);
			// A new posting shows the template's defaults, with no value carried over from the
			// edited posting.
			string created = Site.Get(Site.JobPosting + "&mode=AuthoringNew");
			Assert.Contains("<option selected=\"selected\" value=\"Engineering\">Engineering</option>", created);
			Assert.Contains("value=\"Americas\" name=\"CustomProperties1$propTextBoxGeography\"", created);
			Assert.Contains("name=\"CustomProperties1$propTextBoxHiring Manager\"", created);
			Assert.DoesNotContain("value=\"Ann Lee\"", created);
		}

		[Fact]
		public void SubmitCopiesThePlaceholderValuesIntoTheCustomProperties()
		{
			// Sales and R-1001 come from the Custom Properties placeholder, not from the posting's
			// earlier properties.
			Assert.Contains("<span>Submitted</span>", Click(Unpublished, "SubmitAction1"));
			XmlNode posting = Content().SelectSingleNode("//posting[@guid='{6F1C2A10-0002-4000-8000-000000000001}']");
			Assert.Equal("Sales", posting.SelectSingleNode("property[@name='Division']").InnerText);
			Assert.Equal("R-1001", posting.SelectSingleNode("property[@name='Requisition']").InnerText);
		}

		[Fact]
		public void ApprovingAJobPostingExportsItAndCopiesItToTheIntranet()
		{
			string export = Path.Combine(Root, "run/c:/JobPostingsForSyndication/{6F1C2A10-0002-4000-8000-000000000001}.xml");
			// Removing any earlier export makes the Load below prove that this approval wrote the
			// file.
			File.Delete(export);
			Assert.Contains("<span>Approved</span>", Click(Unpublished, "ApproveAction1"));
			XmlDocument document = new XmlDocument();
			document.Load(export);
			XmlElement root = document.DocumentElement;
			// GetAttribute returns decoded text, so (R&amp;D) here means the display name was
			// HTML-encoded before it was written.
			Assert.Equal("SeniorEngineer", root.GetAttribute("name"));
			Assert.Equal("Senior Engineer (R&amp;D)", root.GetAttribute("displayName"));
			Assert.Equal(new DateTime(2026, 11, 2, 9, 0, 0), DateTime.Parse(root.GetAttribute("postingDate"), System.Globalization.CultureInfo.InvariantCulture));
			string[] fields = { "division", "geography", "hiringManager", "jobCategory", "jobLevel", "jobTitle", "location", "requisitionID" };
			// The export takes the posting's custom properties, not the placeholder: Engineering
			// rather than the Sales of the Submit test, and empty strings for properties without a
			// value.
			string[] values = { "Engineering", "Americas", "", "Technical", "", "", "", "" };
			for (int i = 0; i < fields.Length; i++)
				Assert.Equal(values[i], root[fields[i]].InnerText);
			Assert.Equal("&lt;p&gt;Design &amp; build &lt;b&gt;services&lt;/b&gt;.&lt;/p&gt;", root["description"].InnerText);
			string listing = Site.Get("/drabe/Templates/InternalChannelScript.aspx?channel=/Channels/DrabeRen/JobPostings/");
			// The intranet copy is replaced: the new display name is listed and the old copy's is
			// gone.
			Assert.Contains(">Senior Engineer (R&amp;D)</a>", listing);
			Assert.DoesNotContain("old copy", listing);
		}

		[Fact]
		public void ApprovingPressReleasesCopiesThemToIntranetNews()
		{
			Click("/drabe/Templates/PressRelease.aspx?posting=/Channels/TelneLix/News/Results&mode=PresentationUnpublished", "ApproveAction1");
			Click("/drabe/Templates/PressReleaseDoc.aspx?posting=/Channels/TelneLix/News/AnnualReport&mode=PresentationUnpublished", "ApproveAction1");
			string listing = Site.Get("/drabe/Templates/InternalChannelScript.aspx?channel=/Channels/DrabeRen/News/");
			Assert.Contains("PressRelease.aspx?posting=%2fChannels%2fDrabeRen%2fNews%2fResults\">Quarterly Results</a>", listing);
			Assert.Contains("PressReleaseDoc.aspx?posting=%2fChannels%2fDrabeRen%2fNews%2fAnnualReport\">Annual Report</a>", listing);
		}

		[Fact]
		public void ApprovingAnIntranetPostingExportsAndCopiesNothing()
		{
			Assert.Contains("<span>Approved</span>", Click("/drabe/Templates/JobPosting.aspx?posting=/Channels/DrabeRen/JobPostings/SeniorEngineer&mode=PresentationUnpublished", "ApproveAction1"));
			Assert.False(File.Exists(Path.Combine(Root, "run/c:/JobPostingsForSyndication/{6F1C2A10-0004-4000-8000-000000000001}.xml")));
			XmlDocument content = Content();
			// The first posting under DrabeRen keeps its original Guid, two SeniorEngineer
			// postings exist in all, and intranet News gets none.
			Assert.Equal("{6F1C2A10-0004-4000-8000-000000000001}", content.SelectSingleNode("//channel[@name='DrabeRen']//posting/@guid").Value);
			Assert.Equal(2, content.SelectNodes("//posting[@name='SeniorEngineer']").Count);
			Assert.Equal(0, content.SelectNodes("//channel[@name='DrabeRen']/channel[@name='News']/posting").Count);
		}
	}
}

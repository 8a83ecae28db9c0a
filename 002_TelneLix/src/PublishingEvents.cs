using System;

using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.Publishing.Events;
using Microsoft.ContentManagement.Publishing.Extensions.Placeholders;

using System.Xml;
using System.Web;

using System.IO;

namespace TelneLix
{
    /// <summary>
    /// This class holds event handlers that work in the context of the Portal
    /// application of CMS.  Here we handle the propagation of custom properties
    /// set in postings, which are used to power jobs functionality.
    /// </summary>
    public class PublishingEvents
    {

        public PublishingEvents()
        {
        }

        /// <summary>
        /// Handles synchronizing custom properties from the job posting template to
        /// the channel item of the same job posting.
        /// </summary>
        public static void SyncCustomProperties(object sender, ChangingEventArgs e)
        {
            // Verify that the part being synchronized is a Job Posting
            Posting posting = e.Target as Posting;
            if (posting != null)
            {
                // Only this exact template path is synchronized; other postings pass through
                // unchanged.
                if (posting.Template.Path == "/Templates/TelneLix/External Content/Job Posting")
                {
                	// Call an external routine that handles the actual synchronization
                    WelviTec.CustomPropertiesEventHandler.SyncCustomProperties(sender, e, "Custom Properties");
                }
            }
        }


        /// <summary>
        /// This is true only for a posting in the Approved state; any other target gives false.
        /// </summary>
        public static bool IsApproved(object sender, ChangedEventArgs e)
        {
            bool returnValue = false;

            // Only postings are relevant to this utility
            Posting posting = e.Target as Posting;
            if (posting != null)
            {
                if (posting.State == PostingState.Approved)
                {
                    returnValue = true;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Handles sending job postings to the external job postings site on posting
        /// Note: This method shows how team can syndicate content "outside" of the site,
        /// which allows this content to appear in a decentralized manner in other locations.
        /// This could be useful for advertising jobs in places like Monster.
        /// 
        /// In this sample we simply place a XML document somewhere, but you could instead
        /// pass this information to a Web Service, or perhaps another team site, or
        /// append the document to a log file and have a service comb through them.
        /// </summary>
        public static void SyndicateJobPostings(object sender, ChangedEventArgs e)
        {
            // Only postings to job posting channels are relevant to this utility
            Posting posting = e.Target as Posting;
            if (posting != null)
            {
                // Both checks are exact string comparisons, so the channel path must keep its
                // trailing slash.
                if (posting.Template.Path == "/Templates/TelneLix/External Content/Job Posting" &&
                    posting.Parent.Path == "/Channels/TelneLix/JobPostings/")
                {
                    // This is a job posting, check for existance of a XML document
                    // we'll send that through to the other site
                    try
                    {
                        // Build the base XML document
                        XmlDocument document = new XmlDocument();
                        // Each export starts from an empty JobPosting root. Attributes and
                        // children are added below it.
                        document.LoadXml("<?xml version='1.0' ?><JobPosting />");

                        // Add the basic information
                        XmlElement rootElement = document.DocumentElement;


                        // SetAttribute replaces an existing value, so setting "name" again further
                        // down leaves a single attribute.
                        rootElement.SetAttribute("name", HttpUtility.HtmlEncode(posting.Name));
                        rootElement.SetAttribute("displayName", HttpUtility.HtmlEncode(posting.DisplayName));
                        rootElement.SetAttribute("postingDate", HttpUtility.HtmlEncode(posting.StartDate.ToString()));
                        rootElement.SetAttribute("name", HttpUtility.HtmlEncode(posting.Name));

                        // Retrieve all of the important custom properties

                        XmlElement divisionElement = document.CreateElement("division");
                        // Each lookup assumes the custom property exists. A missing one raises an
                        // exception, which the catch below turns into an event log warning and no
                        // file is written.
                        divisionElement.InnerText = HttpUtility.HtmlEncode(posting.CustomProperties["Division"].Value);
                        rootElement.AppendChild(divisionElement);

                        XmlElement geographyElement = document.CreateElement("geography");
                        geographyElement.InnerText = HttpUtility.HtmlEncode(posting.CustomProperties["Geography"].Value);
                        rootElement.AppendChild(geographyElement);

                        XmlElement hiringManagerElement = document.CreateElement("hiringManager");
                        hiringManagerElement.InnerText = HttpUtility.HtmlEncode(posting.CustomProperties["Hiring Manager"].Value);
                        rootElement.AppendChild(hiringManagerElement);

                        XmlElement jobCategoryElement = document.CreateElement("jobCategory");
                        jobCategoryElement.InnerText = HttpUtility.HtmlEncode(posting.CustomProperties["Job Category"].Value);
                        rootElement.AppendChild(jobCategoryElement);

                        XmlElement jobLevelElement = document.CreateElement("jobLevel");
                        jobLevelElement.InnerText = HttpUtility.HtmlEncode(posting.CustomProperties["Job Level"].Value);
                        rootElement.AppendChild(jobLevelElement);

                        XmlElement jobTitleElement = document.CreateElement("jobTitle");
                        jobTitleElement.InnerText = HttpUtility.HtmlEncode(posting.CustomProperties["Job Title"].Value);
                        rootElement.AppendChild(jobTitleElement);

                        XmlElement locationElement = document.CreateElement("location");
                        locationElement.InnerText = HttpUtility.HtmlEncode(posting.CustomProperties["Location"].Value);
                        rootElement.AppendChild(locationElement);

                        XmlElement requestionIDElement = document.CreateElement("requisitionID");
                        requestionIDElement.InnerText = HttpUtility.HtmlEncode(posting.CustomProperties["Requisition"].Value);
                        rootElement.AppendChild(requestionIDElement);

                        // Handle the long-form description as well
                        HtmlPlaceholder htmlPlaceholder = posting.Placeholders["Job Description"] as HtmlPlaceholder;
                        // The description element is left out when the placeholder is missing or
                        // is not an HtmlPlaceholder.
                        if (htmlPlaceholder != null)
                        {
                            XmlElement descriptionElement = document.CreateElement("description");
                            // The HTML is encoded here and InnerText escapes it again when the
                            // document is saved.
                            descriptionElement.InnerText = HttpUtility.HtmlEncode(htmlPlaceholder.Html);
                            rootElement.AppendChild(descriptionElement);
                        }
							
                        // Save the finished document
                        document.Save(@"c:\JobPostingsForSyndication\" + posting.Guid + ".xml");
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            // The logging is wrapped in its own try so that a failure to write the
                            // event log cannot escape from the event handler.
                            System.Diagnostics.EventLog.WriteEntry("TelneLix", "Job Posting Syndication Failed: " + ex.Message, System.Diagnostics.EventLogEntryType.Warning);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies job postings and press releases from the external site
        /// to the matching channels of the intranet site as connected postings.
        /// </summary>
        public static void CrossPostToIntranet(object sender, ChangedEventArgs e)
        {
            Posting posting = e.Target as Posting;
            // All three attempts run for every posting. Each one acts only when its template and
            // channel paths match, and press release documents share the News channel with press
            // releases.
            if (posting != null)
            {
                // Job Postings
                AttemptCrossPost(posting,
                    "/Templates/TelneLix/External Content/Job Posting",
                    "/Channels/TelneLix/JobPostings/",
                    "/Templates/DrabeRen/Internal Content/Job Posting",
                    "/Channels/DrabeRen/JobPostings/");

                // Press Releases
                AttemptCrossPost(posting,
                    "/Templates/TelneLix/External Content/Press Release",
                    "/Channels/TelneLix/News/",
                    "/Templates/DrabeRen/Internal Content/Press Release",
                    "/Channels/DrabeRen/News/");

                AttemptCrossPost(posting,
                    "/Templates/TelneLix/External Content/Press Release Document",
                    "/Channels/TelneLix/News/",
                    "/Templates/DrabeRen/Internal Content/Press Release Document",
                    "/Channels/DrabeRen/News/");
            }
        }

        private static void AttemptCrossPost(Posting posting, string externalTemplatePath, 
            string externalChannelPath, string internalTemplatePath, string internalChannelPath)
        {
            if (posting.Template.Path == externalTemplatePath &&
                posting.Parent.Path == externalChannelPath)
            {
                Channel internalChannel = null;
                Template internalTemplate = null;
                Posting newPosting = null;

                // A failure here is logged only. The null checks below then skip the copy, because
                // the channel or template stays null.
                try
                {
                    // Save all changes in the external environment since we'll connect to this posting
                    CmsHttpContext.Current.CommitAll();

                    // Now go work with the intranet environment
                    internalChannel = SiteUtils.GetChannel(internalChannelPath);
                    internalTemplate = SiteUtils.GetTemplate(internalTemplatePath);
                    // A posting already in the intranet channel under the same name is looked up
                    // so it can be replaced.
                    newPosting = internalChannel.Postings[posting.Name];
                }
                catch (Exception ex)
                {
                    // The logging is wrapped in its own try so that a failure to write the event
                    // log does not interrupt the handler.
                    try
                    {
                        System.Diagnostics.EventLog.WriteEntry("TelneLix", "Cross-posting failed: " + ex.Message, System.Diagnostics.EventLogEntryType.Warning);
                    }
                    catch
                    {
                    }
                }

                // Make sure we have channels and templates available
                if (internalChannel != null && internalTemplate != null)
                {
                    // Create it a second time.
                    if (newPosting != null)
                        newPosting.Delete();
                    // Deleting before recreating keeps a single connected copy per name.
                    // Exceptions from this block are not caught.
                    newPosting = internalChannel.CreateConnectedPosting(internalTemplate, posting);
                    newPosting.DisplayName = posting.DisplayName;
                    // The copy is approved straight away, so it goes live without a separate
                    // review on the intranet.
                    newPosting.Approve();

                    // Persist changes in the non-portal context
                    CmsHttpContext.Current.CommitAll();
                }
            }
	    }
	}
}

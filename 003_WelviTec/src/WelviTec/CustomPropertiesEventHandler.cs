/*
 * Copies values from a posting's XML placeholder into that posting's custom properties.
 * SyncCustomProperties is called with a changing-event's arguments and a placeholder name. It
 * commits the context, parses the named placeholder's XML and assigns each custom property from it
 * with the same key and encoding rules the CustomProperties control uses when saving. It then
 * commits again; targets that are not postings, or placeholders that are not XML placeholders,
 * leave the properties untouched.
 */
using System;
using System.Web;
using System.Xml;
using Microsoft.ContentManagement.WebControls;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.Publishing.Extensions.Placeholders;
using Microsoft.ContentManagement.Publishing.Events;

namespace WelviTec
{
    public class CustomPropertiesEventHandler
    {
        public CustomPropertiesEventHandler()
        {
            
        }

        public static void SyncCustomProperties(object sender, ChangingEventArgs e, string placeholderName)
        {
           //get the new posting
            CmsContext cmsContext = e.Context;
            Posting updatedPosting = e.Target as Posting;
            if (updatedPosting != null)
            {
                cmsContext.CommitAll();
                XmlPlaceholder placeholder = updatedPosting.Placeholders[placeholderName] as XmlPlaceholder;
                if (placeholder != null)
                {
                    XmlDocument xmlStore = new XmlDocument();
                    xmlStore.XmlResolver = null;
                    xmlStore.LoadXml(placeholder.XmlAsString);
                    // Properties without an element get back their current value, so only
                    // properties present in the XML change.
                    foreach (CustomProperty prop in updatedPosting.CustomProperties)
                    {
                        prop.Value =  GetFromXml(xmlStore, updatedPosting, prop.Name);
                    }
                }
                cmsContext.CommitAll();
            }
        }

        private static string GetFromXml(XmlDocument propXmlDoc, Posting posting, string propName)
        {
            // Spaces are removed to match the element names written by CustomProperties, so "Job
            // Title" reads element "JobTitle".
            string key = propName.Replace(" ", "");
            XmlNodeList existingElements = propXmlDoc.GetElementsByTagName(key);
            if (existingElements.Count <= 0)
            {
                return posting.CustomProperties[propName].Value;
            }
            XmlElement thisPropElement = existingElements[0] as XmlElement;
            if (thisPropElement == null)
            {
                return posting.CustomProperties[propName].Value;
            }
            // HtmlDecode reverses the HtmlEncode applied when the value was written.
            return HttpUtility.HtmlDecode(thisPropElement.InnerText);
        }
    }
}

/*
 * Read-only placeholder control that shows an XML placeholder's contents as a bordered two-column
 * table. In presentation mode it parses the placeholder XML and turns each child element of the
 * document's first node into a row, labelled with the element name and valued with the element
 * text. Authoring mode shows only a fixed notice, and the authoring load, save and default-content
 * handlers leave the placeholder unchanged.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.Publishing.Extensions.Placeholders;
using Microsoft.ContentManagement.WebControls;
using Microsoft.ContentManagement.WebControls.Design;
using System.Xml;
using System.Resources;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace WelviTec
{
    [SupportedPlaceholderDefinitionType(typeof(XmlPlaceholderDefinition))]
    public class JobDetails : BasePlaceholderControl
    {
        /// <summary>
        /// Created empty in CreatePresentationChildControls and filled with rows by
        /// LoadPlaceholderContentForPresentation.
        /// </summary>
        private Table presentationTable;
        private XmlDocument xmlStore;

        public JobDetails()
        {
        }

        protected override void CreatePresentationChildControls(BaseModeContainer presentationContainer)
        {
            CmsHttpContext cmsContext = CmsHttpContext.Current;
            Posting posting = cmsContext.Posting;

            presentationTable = new Table();
            presentationTable.BorderWidth = Unit.Pixel(1);
            presentationTable.BorderColor = Color.Black;
            presentationContainer.Controls.Add(presentationTable);
        }

        /// <summary>
        /// Both strings go into cell Text as markup without further encoding, so the caller passes
        /// an already-encoded value; element names are XML names and contain no '&lt;' or '&amp;'.
        /// </summary>
        private void AddPropertyForPresentation(Table table, string propName, string propValue)
        {
            TableCell nameCell = new TableCell();
            nameCell.Text = propName;
            nameCell.Font.Bold = true;
            nameCell.VerticalAlign = VerticalAlign.Top;
            nameCell.HorizontalAlign = HorizontalAlign.Left;

            TableCell valueCell = new TableCell();
            valueCell.Text = propValue;
            valueCell.VerticalAlign = VerticalAlign.Top;
            valueCell.HorizontalAlign = HorizontalAlign.Left;

            TableRow row = new TableRow();
            row.Cells.Add(nameCell);
            row.Cells.Add(valueCell);
            table.Rows.Add(row);
        }

        protected override void LoadPlaceholderContentForPresentation(PlaceholderControlEventArgs e)
        {
            // The hard cast throws if the bound placeholder is not an XmlPlaceholder; empty XML
            // leaves an empty document and produces no rows.
            InitXml(((XmlPlaceholder)BoundPlaceholder).XmlAsString);

            CmsHttpContext cmsContext = CmsHttpContext.Current;
            Posting posting = cmsContext.Posting;

            //since the xml is static and we didn't build it, may as well be brutal about it

            XmlElement jobDetailsElement = xmlStore.ChildNodes[0] as XmlElement;
            // The first child node is used as the container; if the XML starts with a declaration
            // or comment, that node is not an element and the table stays empty.
            if (jobDetailsElement != null)
            {
                foreach (XmlNode node in jobDetailsElement.ChildNodes)
                {
                    XmlElement jobElement = node as XmlElement;
                    // Only element children become rows; text and comment nodes are skipped, and a
                    // nested element's value is the joined text of all its descendants.
                    if (jobElement != null)
                    {
                        string name = jobElement.Name;
                        // Decoding before encoding shows already-encoded and raw text the same
                        // way: text "R&amp;D" decodes to "R&D" and re-encodes to "R&amp;D", and
                        // raw "R&D" ends up identical.
                        string value = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(jobElement.InnerText));
                        AddPropertyForPresentation(presentationTable, name, value);
                    }
                }
            }
        }

        protected override void CreateAuthoringChildControls(BaseModeContainer authoringContainer)
        {
            // No input controls are created, so there is nothing for authors to edit.
            Literal authoringAdviceText = new Literal();
            authoringAdviceText.Text = "Job details cannot be changed from this posting.";
            authoringContainer.Controls.Add(authoringAdviceText);

        }

        private void AddPropertyForAuthoring(Table table, CustomProperty prop)
        {
        }
        
        protected override void LoadPlaceholderContentForAuthoring(PlaceholderControlEventArgs e)
        {
            // We won't permit changes to this placeholder
        }

        protected override void SavePlaceholderContent(PlaceholderControlSaveEventArgs e)
        {
            
            // We shouldn't get here anyway as modification of the placeholder is not permitted
        }

        protected override void OnPopulatingDefaultContent(PlaceholderControlCancelEventArgs e)
        {
            // This doesn't do anything either
        
        }


        private void InitXml(string xmlString)
        {
            xmlStore = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities; an empty string
            // skips LoadXml, which would throw on it.
            xmlStore.XmlResolver = null;
            if (xmlString != "")
                xmlStore.LoadXml(xmlString);
        }

        private void AddToXml(string propName, string propValue)
        {
            string key = propName.Replace(" ", "");
            XmlElement customPropertiesElement = xmlStore.FirstChild as XmlElement;
            if (customPropertiesElement == null)
            {
                customPropertiesElement = xmlStore.CreateElement("customProperties");
                xmlStore.AppendChild(customPropertiesElement);
            }
            XmlNodeList existingElements = xmlStore.GetElementsByTagName(key);
            XmlElement thisPropElement;
            if (existingElements.Count == 0)
            {
                thisPropElement = xmlStore.CreateElement(key);
                customPropertiesElement.AppendChild(thisPropElement);
            }
            else
            {
                thisPropElement = existingElements[0] as XmlElement;
            }
            thisPropElement.InnerText = HttpUtility.HtmlEncode(propValue);
        }

        private string GetFromXml(string propName)
        {
            string key = propName.Replace(" ", "");
            XmlNodeList existingElements = xmlStore.GetElementsByTagName(key);
            if (existingElements.Count <= 0)
            {
                return CmsHttpContext.Current.Posting.CustomProperties[propName].Value;
            }
            XmlElement thisPropElement = existingElements[0] as XmlElement;
            if (thisPropElement == null)
            {
                return CmsHttpContext.Current.Posting.CustomProperties[propName].Value;
            }
            return HttpUtility.HtmlDecode(thisPropElement.InnerText);
        }

        private string GetXmlString()
        {
            return xmlStore.OuterXml;
        }
    }
}

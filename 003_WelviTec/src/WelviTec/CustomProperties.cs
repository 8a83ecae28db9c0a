/*
 * Shows and edits a posting's custom properties through an XML placeholder, and keeps a copy of
 * each value in the placeholder's XML. In presentation mode it parses the placeholder XML into
 * xmlStore and adds one label/value row for each custom property of the current posting. In
 * authoring mode it builds one row per property, holding a drop-down list when the property has
 * allowed values and a text box otherwise. It then fills those controls from the XML or, for new
 * content, from each property's default. Saving rebuilds xmlStore from the controls and writes it
 * back as the placeholder's XML string. Rows are found by position, so every pass relies on
 * posting.CustomProperties enumerating in the same order as when the authoring table was built.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.ComponentModel;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.Publishing.Extensions.Placeholders;
using Microsoft.ContentManagement.WebControls;
using Microsoft.ContentManagement.WebControls.Design;
using System.Xml;
using System.Resources;
using System.Reflection;
using System.Xml.XPath;
using System.Xml.Xsl;
using Microsoft.ContentManagement.Publishing.Events;

namespace WelviTec
{
    /// <summary>
    /// Custom Properties control for CMS 2002
    /// </summary>
    [SupportedPlaceholderDefinitionType(typeof(XmlPlaceholderDefinition))]
    public class CustomProperties : BasePlaceholderControl
	{
        /// <summary>
        /// Resource keys are "display" plus a property name or value, so property "Region" looks up
        /// "displayRegion"; GetString returns null when the key is missing.
        /// </summary>
        private ResourceManager localizationResourceManager;
        /// <summary>
        /// Created empty here; rows are added only once LoadPlaceholderContentForPresentation has
        /// read the XML.
        /// </summary>
        private Table presentationTable;
        /// <summary>
        /// Built in CreateAuthoringChildControls; the load, save and default handlers index its
        /// rows by property position and read Cells[1] as the input cell, so it must exist before
        /// they run.
        /// </summary>
        private Table authoringTable;
        /// <summary>
        /// Replaced on every InitXml call; holds a "customProperties" root with one child element
        /// per property.
        /// </summary>
        private XmlDocument xmlStore;

        public CustomProperties()
        {
            // Reads the embedded "strings" resources of this assembly; lookups use the current UI
            // culture.
            localizationResourceManager = new ResourceManager("WelviTec.localization.strings", Assembly.GetExecutingAssembly());
        }

        protected override void CreatePresentationChildControls(BaseModeContainer presentationContainer)
        {
            CmsHttpContext cmsContext = CmsHttpContext.Current;
            Posting posting = cmsContext.Posting;
           
            presentationTable = new Table();
            presentationTable.BackColor = Color.FromArgb(229, 239, 247);
            presentationContainer.Controls.Add(presentationTable);
        }

        protected override void LoadPlaceholderContentForPresentation(PlaceholderControlEventArgs e)
        {
            // The hard cast throws if the bound placeholder is not an XmlPlaceholder; empty XML
            // leaves xmlStore empty, so every value falls back to the posting's stored property
            // value.
            InitXml(((XmlPlaceholder)BoundPlaceholder).XmlAsString);

            CmsHttpContext cmsContext = CmsHttpContext.Current;
            Posting posting = cmsContext.Posting;
            // Rows follow the posting's properties, not the XML, so XML elements with no matching
            // property are never shown.
            foreach (CustomProperty prop in posting.CustomProperties)
            {
                AddPropertyForPresentation(presentationTable, prop);
            }
        }

        private void AddPropertyForPresentation(Table table, CustomProperty prop)
        {
            string propName=prop.Name;
            string propValue = GetFromXml(propName);
            
            TableCell nameCell = new TableCell();
            // A missing resource key yields null, which concatenates to just the leading
            // non-breaking space.
            nameCell.Text = "&nbsp;" + localizationResourceManager.GetString("display"+propName);
            nameCell.Font.Size = FontUnit.XSmall;
            nameCell.BorderWidth = Unit.Pixel(2);
            nameCell.BorderStyle = BorderStyle.Solid;
            nameCell.BorderColor = Color.White;
            nameCell.VerticalAlign = VerticalAlign.Top;
            nameCell.HorizontalAlign = HorizontalAlign.Left;

            TableCell valueCell = new TableCell();
            // For allowed-value properties the stored value is itself a resource key suffix: value
            // "Full" shows the "displayFull" text if present, and otherwise the HTML-encoded raw
            // value.
            if (prop.AllowedValues.Count > 0)
            {
                string localizedValue;
                localizedValue = localizationResourceManager.GetString("display" + propValue);
                if (localizedValue == null || localizedValue == "")
                {
                    localizedValue = HttpUtility.HtmlEncode(propValue);
                }
                valueCell.Text = "&nbsp;"+localizedValue;
            }
            else
            {
                // Free-text values are always HTML-encoded before going into the cell's markup.
                valueCell.Text = "&nbsp;" + HttpUtility.HtmlEncode(propValue);
            }
            valueCell.Font.Size = FontUnit.XSmall;
            valueCell.Font.Italic = true;
            valueCell.BorderWidth = Unit.Pixel(2);
            valueCell.BorderStyle = BorderStyle.Solid;
            valueCell.BorderColor = Color.White;
            valueCell.VerticalAlign = VerticalAlign.Top;
            valueCell.HorizontalAlign = HorizontalAlign.Left;
            
            TableRow row = new TableRow();
            row.Cells.Add(nameCell);
            row.Cells.Add(valueCell);
            table.Rows.Add(row);
        }

        protected override void CreateAuthoringChildControls(BaseModeContainer authoringContainer)
        {
            CmsHttpContext cmsContext = CmsHttpContext.Current;
            Posting posting = cmsContext.Posting;
             
            authoringTable = new Table();
            authoringTable.BackColor = Color.FromArgb(229, 239, 247);

            // One row per property in enumeration order; that row index is how later handlers find
            // each property's control.
            foreach (CustomProperty prop in posting.CustomProperties)
            {
                AddPropertyForAuthoring(authoringTable, prop);
            }
            
            authoringContainer.Controls.Add(authoringTable); 
       }

        private void AddPropertyForAuthoring(Table table, CustomProperty prop)
        {
            string name = prop.Name;
          
            TableCell nameCell = new TableCell();
            nameCell.Text = localizationResourceManager.GetString("display"+name);
            nameCell.Font.Size = FontUnit.XSmall;
            nameCell.BorderWidth = Unit.Pixel(2);
            nameCell.BorderStyle = BorderStyle.Solid;
            nameCell.BorderColor = Color.White;
            nameCell.VerticalAlign = VerticalAlign.Top;
            nameCell.HorizontalAlign = HorizontalAlign.Left;
           
            TableCell valueCell = new TableCell();
            if (prop.AllowedValues.Count > 0)
            {
                DropDownList ddlist = new DropDownList();
                // The ID is built from the property name so that each property's control gets its
                // own ID within the container.
                ddlist.ID = "propDDList" + name;
                ddlist.Width = Unit.Pixel(100);
                foreach (string allowedValue in prop.AllowedValues)
                {
                    string allowedDisplayValue = localizationResourceManager.GetString("display"+allowedValue);
                    // Text is the localized label and Value the raw allowed value, which is what
                    // gets saved and compared; with no resource entry the text is null, and
                    // ListItem then displays its Value.
                    ListItem nextItem = new ListItem(allowedDisplayValue, allowedValue);
                    ddlist.Items.Add(nextItem);
                }
                valueCell.Controls.Add(ddlist);
            }
            else
            {
                TextBox propTextBox = new TextBox();
                propTextBox.ID = "propTextBox" + name;
                propTextBox.Width = Unit.Pixel(100);
                valueCell.Controls.Add(propTextBox);
            }
            valueCell.Font.Size = FontUnit.XSmall;
            valueCell.BorderWidth = Unit.Pixel(2);
            valueCell.BorderStyle = BorderStyle.Solid;
            valueCell.BorderColor = Color.White;
            valueCell.VerticalAlign = VerticalAlign.Top;
            valueCell.HorizontalAlign = HorizontalAlign.Left;

            TableRow row = new TableRow();
            row.Cells.Add(nameCell);
            row.Cells.Add(valueCell);
            table.Rows.Add(row);
        }

        protected override void LoadPlaceholderContentForAuthoring(PlaceholderControlEventArgs e)
        {
         
            // Values come from the placeholder XML, falling back to the posting's current property
            // value when a property has no element.
            InitXml(((XmlPlaceholder)BoundPlaceholder).XmlAsString);

            CmsHttpContext cmsContext = CmsHttpContext.Current;
            Posting posting = cmsContext.Posting;
            int rowCount = 0;
            
            foreach (CustomProperty prop in posting.CustomProperties)
            {
                string propValue = GetFromXml(prop.Name);
                // Cells[1] is the value cell, and Controls[0] the single input control added to it
                // during authoring setup.
                TableCell valueCell = authoringTable.Rows[rowCount].Cells[1];
                if (prop.AllowedValues.Count > 0)
                {
                    DropDownList ddlist = valueCell.Controls[0] as DropDownList;
                    if (ddlist == null)
                    {
                        throw(new Exception("Invalid control for custom property"));
                    }
                    bool exactMatch = false;
                    int itemCount = 0;
                    // The scan does not stop at a match, so if two items share a value the last
                    // one is selected.
                    foreach (ListItem item in ddlist.Items)
                    {
                        if (item.Value == propValue)
                        {
                            exactMatch = true;
                            ddlist.SelectedIndex = itemCount;
                        }
                        itemCount++;
                    }
                    // Throws when the XML or fallback value is not among the list's values, for
                    // example after the template's allowed values change.
                    if (!exactMatch)
                        throw (new Exception("Value of " + prop.Name + " not in allowed list"));
                }
                else
                {
                    TextBox propTextBox = valueCell.Controls[0] as TextBox;
                    if (propTextBox == null)
                    {
                        throw (new Exception("Invalid control for custom property"));
                    }
                    propTextBox.Text = propValue;
                }
                rowCount++;
            }
        }

        protected override void SavePlaceholderContent(PlaceholderControlSaveEventArgs e)
        {
           CmsHttpContext cmsContext = CmsHttpContext.Current;
           Posting posting = cmsContext.Posting;
           int rowCount = 0;
           // Starting from an empty document means the saved XML holds only the current
           // properties, and elements left from earlier saves are dropped.
           InitXml("");
           foreach (CustomProperty prop in posting.CustomProperties)
           {
               string value;
               TableCell valueCell = authoringTable.Rows[rowCount].Cells[1];
               if (prop.AllowedValues.Count > 0)
               {
                   DropDownList ddlist = valueCell.Controls[0] as DropDownList;
                   if (ddlist == null)
                   {
                       throw (new Exception("Invalid control for custom property"));
                   }
                   value = ddlist.SelectedValue;

               }
               else
               {
                   TextBox propTextBox = valueCell.Controls[0] as TextBox;
                   if (propTextBox == null)
                   {
                       throw (new Exception("Invalid control for custom property"));
                   }
                   value = propTextBox.Text;
               }
               // The first AddToXml call creates the root element; later calls append under it.
               AddToXml(prop.Name, value);
               rowCount++;
           }
           
            XmlPlaceholder boundPlaceholder = BoundPlaceholder as XmlPlaceholder;
            if (boundPlaceholder == null)
               throw (new Exception("Invalid placeholder bound to CustomProperties control"));
            // For one property "Region" set to "North" this writes
            // <customProperties><Region>North</Region></customProperties>.
            boundPlaceholder.XmlAsString  = GetXmlString();
       }

        //this control has default content - if created by a posting properties page
        //simply "populate" the control with the default values of the custom properties
        //in the template
        protected override void OnPopulatingDefaultContent(PlaceholderControlCancelEventArgs e)
        {
            // The base handler runs first, then every control is overwritten with the template
            // defaults using the same row-by-position matching as the authoring load.
            base.OnPopulatingDefaultContent (e);
       
            CmsHttpContext cmsContext = CmsHttpContext.Current;
            Posting posting = cmsContext.Posting;
            int rowCount = 0;
            foreach (CustomProperty prop in posting.CustomProperties)
            {
                string value = prop.DefaultValue;
                TableCell valueCell = authoringTable.Rows[rowCount].Cells[1];
                if (prop.AllowedValues.Count > 0)
                {
                    DropDownList ddlist = valueCell.Controls[0] as DropDownList;
                    if (ddlist == null)
                    {
                        throw (new Exception("Invalid control for custom property"));
                    }
                    bool exactMatch = false;
                    int itemCount = 0;
                    foreach (ListItem item in ddlist.Items)
                    {
                        if (item.Value == value)
                        {
                            exactMatch = true;
                            ddlist.SelectedIndex = itemCount;
                        }
                        itemCount++;
                    }
                    // A default that is not in the property's allowed list cannot be selected, so
                    // population fails here.
                    if (!exactMatch)
                        throw (new Exception("Internal exception processing default for " + prop.Name));
                }
                else
                {
                    TextBox propTextBox = valueCell.Controls[0] as TextBox;
                    if (propTextBox == null)
                    {
                        throw (new Exception("Invalid control for custom property"));
                    }
                    propTextBox.Text = value;
                }
                rowCount++;
            }
        }

        private void InitXml(string xmlString)
        {
            xmlStore = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            xmlStore.XmlResolver = null;
            // LoadXml throws on an empty string, so empty input is kept as an empty document.
            if (xmlString != "")
               xmlStore.LoadXml(xmlString);
        }

        private void AddToXml(string propName, string propValue)
        {
            // Spaces are removed to form a valid element name: "Job Title" becomes "JobTitle", so
            // names that differ only in spaces share one element.
            string key = propName.Replace(" ", "");
            // On a fresh document FirstChild is null and the root is created; on a loaded document
            // the existing first node is reused only if it is an element.
            XmlElement customPropertiesElement = xmlStore.FirstChild as XmlElement;
            if (customPropertiesElement == null)
            {
                customPropertiesElement = xmlStore.CreateElement("customProperties");
                xmlStore.AppendChild(customPropertiesElement);
            } 
            // GetElementsByTagName searches the whole document, and the first match is reused, so
            // a repeated key overwrites the earlier value.
            XmlNodeList existingElements= xmlStore.GetElementsByTagName(key);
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
            // The value is HTML-encoded and then escaped again by XmlDocument: "a&b" is stored as
            // text "a&amp;b" and serialized as "a&amp;amp;b".
            thisPropElement.InnerText = HttpUtility.HtmlEncode(propValue);
        }

        private string GetFromXml(string propName)
        {
            string key = propName.Replace(" ", "");
            XmlNodeList existingElements = xmlStore.GetElementsByTagName(key);
            if (existingElements.Count <= 0)
            {
                // With no element for the property, the posting's own stored value is returned
                // instead.
                return CmsHttpContext.Current.Posting.CustomProperties[propName].Value;
            }
            XmlElement thisPropElement = existingElements[0] as XmlElement;
            if (thisPropElement == null)
            {
                return CmsHttpContext.Current.Posting.CustomProperties[propName].Value;
            }
            // Decoding undoes the encoding in AddToXml, turning "a&amp;b" back into "a&b".
            return HttpUtility.HtmlDecode(thisPropElement.InnerText);
        }

        private string GetXmlString()
        {
            return xmlStore.OuterXml;
        }
    }
}

/*
 * Renders a Content Management Server attachment placeholder as an embedded media player object in
 * presentation mode. CreatePresentationChildControls adds one literal control.
 * LoadPlaceholderContentForPresentation later fills that control's text with object markup built
 * from the bound attachment's URL and the player settings held in the fields. Width and height
 * come from the fields, unless MustUseTemplateDefinedSize is false and the attachment text carries
 * a "(width,height)" override. Any exception while building the markup becomes an error element
 * instead of propagating.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using Microsoft.ContentManagement.WebControls;
using Microsoft.ContentManagement.WebControls.Design;
using Microsoft.ContentManagement.Publishing.Extensions.Placeholders;

namespace NORROTRO.WindowsMediaPlayerControlLibrary
{
    /// <summary>
    /// Member names are written verbatim into the uiMode parameter through ToString, so renaming a
    /// member changes the rendered value.
    /// </summary>
    public enum uimodes{none,mini,full}
    [ToolboxData("<{0}:WindowsMediaPlayerControl runat=server></{0}:WindowsMediaPlayerControl>")]
    [SupportedPlaceholderDefinitionType(typeof(AttachmentPlaceholderDefinition))]
    public class WindowsMediaPlayerControl:SingleAttachmentPlaceholderControl
    {
        /// <summary>
        /// Created in CreatePresentationChildControls; EnsureChildControls must run before its Text
        /// is set, or this field is null.
        /// </summary>
        LiteralControl wmpPresentationControl;

        private int wmpWidth;
        [Browsable(true)]
        [Category("Data")]
        [DefaultValue(400)]
        [Description("Width of the WindowsMediaPlayerPlaceholderControl")]
        public int WmpWidth
        {
            get {return wmpWidth;}
            set {wmpWidth=value;}
        }
        

        private int wmpHeight;
        [Browsable(true)]
        [Category("Data")]
        [DefaultValue(300)]
        [Description("Height of the WindowsMediaPlayerPlaceholderControl")]
        public int WmpHeight
        {
            get {return wmpHeight;}
            set {wmpHeight=value;}
        }

        /// <summary>
        /// When true, the attachment text is ignored and the WmpWidth and WmpHeight values are used
        /// as they are.
        /// </summary>
        private bool mustUseTemplateDefinedSize;
        [Browsable(true)]
        [Category("Data")]
        [DefaultValue(false)]
        [Description("Allow/Disallow size override with local settings")]
        public bool MustUseTemplateDefinedSize
        {
            get {return mustUseTemplateDefinedSize;}
            set {mustUseTemplateDefinedSize=value;}
        }

        private bool wmpAutostart;
        [Browsable(true)]
        [Category("Data")]
        [DefaultValue(true)]
        [Description("Autostart parameter of the WindowsMediaPlayerPlaceholderControl")]
        public bool WmpAutostart
        {
            get {return wmpAutostart;}
            set {wmpAutostart=value;}
        }
        
        private int wmpBalance;
        [Browsable(true)]
        [Category("Data")]
        [DefaultValue(0)]
        [Description("Balance parmeter of the WindowsMediaPlayerPlaceholderControl")]
        public int WmpBalance
        {
            get {return wmpBalance;}
            set {wmpBalance=value;}
        }

        private bool wmpEnableContextMenu;
        [Browsable(true)]
        [Category("Data")]
        [DefaultValue(false)]
        [Description("enableContextMenu parmeter of the WindowsMediaPlayerPlaceholderControl")]
        public bool WmpEnableContextMenu
        {
            get {return wmpEnableContextMenu;}
            set {wmpEnableContextMenu=value;}
        }

        private bool wmpStretchToFit;
        [Browsable(true)]
        [Category("Data")]
        [DefaultValue(true)]
        [Description("stretchToFit parmeter of the WindowsMediaPlayerPlaceholderControl")]
        public bool WmpStretchToFit
        {
            get {return wmpStretchToFit;}
            set {wmpStretchToFit=value;}
        }

        private uimodes wmpUIMode;
        [Browsable(true)]
        [Category("Data")]
        [DefaultValue("mini")]
        [Description("uiMode parmeter of the WindowsMediaPlayerPlaceholderControl")]
        public uimodes WmpUIMode
        {
            get {return wmpUIMode;}
            set {wmpUIMode=value;}
        }

        public WindowsMediaPlayerControl()
        {
            // Set Defaults
            wmpHeight=300;
            wmpWidth=400;
            mustUseTemplateDefinedSize=false;
            wmpAutostart=true;
            wmpBalance=0;
            wmpEnableContextMenu=false;
            wmpStretchToFit=true;
            wmpUIMode=uimodes.mini;
        }

        /// <summary>
        /// Get a reference to the bound placeholder instance.
        /// </summary>
        AttachmentPlaceholder BoundAttachmentPlaceholder
        {
            // The cast expects the bound placeholder to be an AttachmentPlaceholder, matching the
            // AttachmentPlaceholderDefinition named in the class attributes.
            get {return (AttachmentPlaceholder)base.BoundPlaceholder;}
        }

        protected override void CreatePresentationChildControls(BaseModeContainer presentationContainer)
        {
            // The literal starts empty; its text is only set when content is loaded.
            wmpPresentationControl=new LiteralControl();
            wmpPresentationControl.ID="WMPPresentationControl";
            presentationContainer.Controls.Add(wmpPresentationControl);
        }

        protected override void LoadPlaceholderContentForPresentation(PlaceholderControlEventArgs e)
        {
            // Guarantees wmpPresentationControl exists before Text is assigned below.
            this.EnsureChildControls();
            try
            {
                string wmpUrl;
                wmpUrl=BoundAttachmentPlaceholder.Url;
                // An empty URL renders nothing at all rather than an empty player.
                if (wmpUrl=="") 
                {
                    wmpPresentationControl.Text="";
                }
                else
                {
                    if (mustUseTemplateDefinedSize==false) {
                        // The text must start with "(" and contain a comma and a ")" after index
                        // zero; otherwise the current width and height stay unchanged.
                        if (!string.IsNullOrEmpty(BoundAttachmentPlaceholder.AttachmentText) && BoundAttachmentPlaceholder.AttachmentText[0]=='(' && BoundAttachmentPlaceholder.AttachmentText.IndexOf(",")>0 && BoundAttachmentPlaceholder.AttachmentText.IndexOf(")")>0)
                        {
                            string wmpSize;
                            wmpSize=BoundAttachmentPlaceholder.AttachmentText;
                            // For "(640,480)" the comma is at index 4, so Substring(1,3) gives
                            // "640". A non-numeric part throws FormatException, which the catch
                            // below handles. The parsed value replaces the field, so WmpWidth
                            // returns it afterwards.
                            wmpWidth=int.Parse(wmpSize.Substring(1,wmpSize.IndexOf(",")-1));
                            // Continuing "(640,480)": ")" is at index 8, so Substring(5, 8-4-1)
                            // gives "480". If ")" comes before the comma, the length is negative
                            // and the resulting exception goes to the catch.
                            wmpHeight=int.Parse(wmpSize.Substring(wmpSize.IndexOf(",")+1,wmpSize.IndexOf(")")-wmpSize.IndexOf(",")-1));
                        }
                    }
                    // String concatenation renders booleans as "True" or "False". Only the URL is
                    // HTML-encoded; the numbers and enum names are inserted unchanged.
                    wmpPresentationControl.Text="<object ID=\"player\" classid=\"CLSID:6BF52A52-394A-11d3-B153-00C04F79FAA6\" width="+wmpWidth+" height="+wmpHeight+"> <param name=\"url\" value=\""+HttpUtility.HtmlEncode(wmpUrl)+"\"> <param name=\"autostart\" value=\""+wmpAutostart+"\"> <param name=\"balance\" value=\""+wmpBalance+"\"> <param name=\"enableContextMenu\" value=\""+wmpEnableContextMenu+"\"> <param name=\"stretchToFit\" value=\""+wmpStretchToFit+"\"> <param name=\"uiMode\" value=\""+wmpUIMode.ToString()+"\"> </object>";
                }
            }
            catch (Exception exception)
            {
                // The page still renders, and the failure shows as an error element holding the
                // encoded exception message.
                wmpPresentationControl.Text="<error>"+HttpUtility.HtmlEncode(exception.Message)+"</error>";
            }
        }
    }
}

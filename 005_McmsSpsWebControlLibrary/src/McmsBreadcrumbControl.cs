/*
 * Builds a breadcrumb trail for the current content-management request as a one-row HTML table.
 * CreateChildControls creates the table and passes it to PopulateBreadTable. That method picks the
 * bottom channel (the StartChannel path or the request's channel) and asks BreadStepArray to climb
 * the parent chain up to a stop channel (the TopChannel path or the root). The collected list runs
 * bottom-up, so it is reversed before each channel becomes a link cell followed by a separator
 * cell. The row ends with the current posting's display name. All settings are plain fields
 * exposed as designer-visible properties and read through CmsHttpContext.Current when the table is
 * built.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.ContentManagement.Publishing;

namespace McmsSpsWebControlLibrary
{
	/// <summary>
	/// The Designer attribute ties the control to McmsBreadcrumbDesigner for design view, and
	/// ToolboxData gives the markup inserted when the control is dropped from the toolbox.
	/// </summary>
	[DefaultProperty("Text"), ToolboxData("<{0}:McmsBreadcrumbControl runat=server></{0}:McmsBreadcrumbControl>"), Designer(typeof(McmsSpsWebControlLibrary.Design.McmsBreadcrumbDesigner)), ToolboxBitmap(typeof(McmsBreadcrumbControl),"MCMSToolBoxImage.bmp")]
	public class McmsBreadcrumbControl : System.Web.UI.WebControls.WebControl, INamingContainer
	{
		/// <summary>
		/// Selects which channel property labels each breadcrumb link; an unset enum field holds
		/// zero, so the default is Name.
		/// </summary>
		public enum enumChannelNameOptions
		{
			Name,
			DisplayName
		};

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public McmsBreadcrumbControl()
		{
			//This is just for testing purposes in the control.
			this.designText = "Mcms > Breadcrumb > Control";
			// With TopChannel set to "/Channels" the trail stops at that path by default; the
			// separator is HTML entities for spaces and a greater-than sign, written unencoded
			// into its own cell.
			this.cssClass = "breadcrumb";
			this.topChannel = "/Channels";
			this.separator = "&nbsp;&nbsp;&gt;&nbsp;&nbsp;&nbsp;";

			// Writes a timestamped trace line each time an instance is constructed and flushes the
			// trace listeners at once.
			String tracingSeperator = " :: ";
			Trace.WriteLine(DateTime.Now+tracingSeperator+"Control"+tracingSeperator+"Breadcrumb Control"+tracingSeperator+"This is the constructor for the Breadcrumb Control.");
			Trace.Flush();

		}

		#region Fields

		private String text;
		private String designText;
		private String cssClass;
		private String topChannel;
		private String startChannel;
		private String separator;
		private enumChannelNameOptions enumChannelName;

		#endregion

		#region Control Attributes
		[Category("Appearance"),
		Bindable(true),
		DefaultValue("")]
		public String Text
		{
		get
			{
				return this.text;
			}
			set
			{
				this.text=value;
			}
		}

		/// <summary>
		/// Text that appears in design view.
		/// </summary>
		[Browsable(true),
		Category("Breadcrumb"),
		Description("Text that appears in design view.")]
		public String DesignText
		{
			get
			{
				return this.designText;
			}
			set
			{
				this.designText=value;
			}
		}

		/// <summary>
		/// The designer looks for ShouldSerialize methods of this form, and returning true makes it
		/// always persist the property into the page markup.
		/// </summary>
		private bool ShouldSerializeDesignText()
		{
			return true;
		}
		
		/// <summary>
		/// CSS Style of the control.
		/// </summary>
		[Browsable(true),
		Category("Appearance"),
		Description("CSS Style for the breadcrumb control.")]
		public override String CssClass
		{
			get
			{
				return this.cssClass;
			}
			set
			{
				this.cssClass=value;
			}
		}

		private bool ShouldSerializeCssClass()
		{
			return true;
		}

		/// <summary>
		/// The top limit to the breadcrumb trail. Defined by the path to the top Channel.
		/// </summary>
		[Category("Breadcrumb"),
		Description("The top limit to the breadcrumb trail. Defined by the path to the top Channel.")]
		public String TopChannel
		{
			get
			{
				return this.topChannel;
			}
			set
			{
				this.topChannel=value;
			}
		}

		private bool ShouldSerializeTopChannel()
		{
			return true;
		}

		/// <summary>
		/// The start Channel of the breadcrumb trail. Defined by the path to the start Channel.
		/// </summary>
		[Category("Breadcrumb"),
		Description("The start Shannel of the breadcrumb trail. Defined by the path to the start Channel.")]
		public String StartChannel
		{
			get
			{
				return this.startChannel;
			}
			set
			{
				this.startChannel=value;
			}
		}

		private bool ShouldSerializeStartChannel()
		{
			return true;
		}
		
		/// <summary>
		/// The Channel name type used in the breadcrumb.  Options are "DisplayName" and "Name"
		/// </summary>
		[Category("Breadcrumb"),
		Description("The Channel name type used in the breadcrumb. Options are 'DisplayName' and 'Name'.")]
		public enumChannelNameOptions ChannelName
		{
			get
			{
				return this.enumChannelName;
			}
			set
			{
				this.enumChannelName=value;
			}
		}
		
		private bool ShouldSerializeChannelName()
		{
			return true;
		}
			
		/// <summary>
		/// The separator HTML used in the breadcrumb.
		/// </summary>
		[Category("Breadcrumb"),
		Description("The separator HTML used in the breadcrumb.")]
		public String Separator
		{
			get
			{
				return this.separator;
			}
			set
			{
				this.separator=value;
			}
		}
		private bool ShouldSerializeSeparator()
		{
			return true;
		}

		#endregion
		
		#region Control Methods

		protected override void CreateChildControls()
		{
			// The whole trail lives in one child table, which PopulateBreadTable fills before it
			// is added to the control tree.
			base.CreateChildControls();

			System.Web.UI.WebControls.Table ourTable;
			ourTable = new System.Web.UI.WebControls.Table();
			
			this.PopulateBreadTable(ourTable);

			this.Controls.Add(ourTable);
		}

		/// <summary>
		/// Recursively appends chChannel and then its ancestors, nearest first, to
		/// arBreadcrumbArray and returns that same list. Example: base /Channels/A/B with
		/// TopChannel /Channels adds B, then A, then Channels, and stops because Channels is the
		/// stop channel.
		/// </summary>
		private ArrayList BreadStepArray(Channel chChannel, ArrayList arBreadcrumbArray)
		{
			CmsHttpContext mCms = CmsHttpContext.Current;
			
			Channel prntFromPath;
			
			// The stop channel is looked up again on every recursive step; with TopChannel null it
			// is the root channel.
			if (TopChannel != null)
				prntFromPath = (Channel)mCms.Searches.GetByPath(TopChannel);
			else
				prntFromPath = mCms.RootChannel;

			// If the TopChannel path resolves to nothing, the list comes back unchanged; on the
			// first call that leaves the trail empty, so only the posting name is rendered.
			if (prntFromPath == null)
				return arBreadcrumbArray;

			Channel checkPath;
			
			// When the current posting lies outside the TopChannel branch, the trail runs up to
			// the root instead.
			if (mCms.Posting.IsDescendantOf(prntFromPath))
				checkPath = prntFromPath;
			else
				checkPath = mCms.RootChannel;

			if (checkPath == null)
				checkPath = mCms.RootChannel;

			// If the stop channel is never an ancestor of chChannel, the walk stops at the root.
			if (chChannel == checkPath || chChannel.Parent == null)
			{
				arBreadcrumbArray.Add(chChannel);
				return arBreadcrumbArray;
			}
			else
			{
				arBreadcrumbArray.Add(chChannel);

				return BreadStepArray(chChannel.Parent, arBreadcrumbArray);
			}
		}

		private Table PopulateBreadTable(Table tblBread)
		{
			CmsHttpContext mCms = CmsHttpContext.Current;

			tblBread.CssClass=CssClass;

			System.Web.UI.WebControls.TableRow tabContent = new TableRow();			
			tblBread.Rows.Add(tabContent);	
			System.Web.UI.WebControls.TableCell tbcContent;
			System.Web.UI.HtmlControls.HtmlAnchor ancContent;
	
			Channel chBase;
			// A set StartChannel path replaces the request's channel as the bottom of the trail.
			if (StartChannel != null)
				chBase = (Channel)mCms.Searches.GetByPath(StartChannel);
			else
				chBase = mCms.Channel;

			// With no base channel the table keeps only its empty row, without even the posting
			// name.
			if (chBase == null)
				return tblBread;


			ArrayList arBreadcrumbArray = new ArrayList();
			ArrayList arBreadcrumbPath = BreadStepArray(chBase,arBreadcrumbArray);
	
			// Reverse the Array
			arBreadcrumbPath.Reverse();

			if (arBreadcrumbPath.Count > 0)
			{			
				foreach (Channel chCurrent in arBreadcrumbPath)
				{
					ancContent = new System.Web.UI.HtmlControls.HtmlAnchor();
					
					// Any value other than Name falls through to DisplayName; both are
					// HTML-encoded before becoming anchor content.
					if (ChannelName.ToString() == "Name")
						ancContent.InnerHtml = HttpUtility.HtmlEncode(chCurrent.Name);
					else 
						ancContent.InnerHtml = HttpUtility.HtmlEncode(chCurrent.DisplayName);

					ancContent.HRef = chCurrent.Url;

					tbcContent = new System.Web.UI.WebControls.TableCell();
					tbcContent.Controls.Add(ancContent);
					tbcContent.Wrap = false;
					tabContent.Cells.Add(tbcContent);

					// Each channel cell is followed by a separator, including the last one, so a
					// separator always sits just before the posting name.
					tbcContent = new System.Web.UI.WebControls.TableCell();
					tbcContent.Text = Separator;
					tbcContent.Wrap = false;
					tabContent.Cells.Add(tbcContent);
				}
			}

			// Add the current page at the end.
			tbcContent = new TableCell();
			// The current posting is encoded plain text, not a link, and closes the row.
			tbcContent.Text = HttpUtility.HtmlEncode(mCms.Posting.DisplayName);
			tbcContent.Wrap = false;
			tabContent.Cells.Add(tbcContent);
			
			return tblBread;
		}

		#endregion
	}

}

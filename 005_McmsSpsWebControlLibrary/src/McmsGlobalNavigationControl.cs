/*
 * Renders a horizontal navigation bar for the content-management site as a one-row table: a link
 * to a base channel, then one link per direct child of that channel, each link followed by a
 * separator cell. PopulateNavigationTable, called from CreateChildControls, finds the base channel
 * from StartChannel and stores it in objBaseChannel. It then marks each link selected or not by
 * comparing channels with the request's current channel. Render outputs the table and then appends
 * Text. The remaining members are designer-visible properties backed by fields and read when the
 * table is built.
 */
namespace McmsSpsWebControlLibrary
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.ContentManagement.Publishing;

	[ToolboxData("<{0}:McmsGlobalNavigationControl runat=server></{0}:McmsGlobalNavigationControl>"), Designer(typeof(McmsSpsWebControlLibrary.Design.McmsGlobalNavigationDesigner)), ToolboxBitmap(typeof(McmsGlobalNavigationControl),"MCMSToolBoxImage.bmp")]
	public class McmsGlobalNavigationControl : System.Web.UI.WebControls.WebControl, INamingContainer
	{
		/// <summary>
		/// The nested search loops treat a non-null value as the signal that a match was found, so
		/// this must be null when the search starts.
		/// </summary>
		private Channel objBaseChannel=null;

		public McmsGlobalNavigationControl()
		{
			// Links open in the same frame by default, and StartChannel starts as "Channels"; the
			// other string fields start null.
			linkTarget = "_self";
			startChannel = "Channels";

			String tracingSeperator = " :: ";
			Trace.WriteLine(DateTime.Now+tracingSeperator+"Control"+tracingSeperator+"Global Navigation Control"+tracingSeperator+"This is the constructor for the Global Navigation Control.");
			Trace.Flush();
        }

		// enum for Channel Name Options
		public enum enumChannelNameOptions
		{
			Name,
			DisplayName
		};

		#region Fields

		private String text;
		private String designText;
		private String cssClass;
		private String selectedCssClass;
		private String separator;
		private String startChannel;
		private String linkTarget;		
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

		#endregion	


		#region Control Methods 
		private System.Web.UI.WebControls.Table PopulateNavigationTable(System.Web.UI.WebControls.Table table)
		{
			CmsHttpContext cmsContext = CmsHttpContext.Current;

			// Text colour is set to white on every build, whatever the CSS class says.
			table.ForeColor = System.Drawing.Color.White;

			// If assigning the class throws, the table is returned with no row at all.
			if (CssClass  != null)
			{
				try
				{
					table.CssClass=CssClass;
				}
				catch
				{
					return table;
				}
			}
			
			System.Web.UI.WebControls.TableRow tabContent = new TableRow();			
			table.Rows.Add(tabContent);	
			System.Web.UI.WebControls.TableCell tbcContent;
			System.Web.UI.HtmlControls.HtmlAnchor ancContent;


			ChannelCollection chRootChannels = cmsContext.RootChannel.Channels;
			
			// StartChannel must not be null, since it is lowercased here. When it names the root
			// channel, the base becomes the request's current channel, so the bar lists that
			// channel's children.
			if (cmsContext.RootChannel.Name.ToLower() == StartChannel.ToLower())
			{
				chRootChannels = cmsContext.RootChannel.Channels;
				objBaseChannel = cmsContext.Channel;
			}
			else
			{
				if (cmsContext.RootChannel.Channels.Count > 0)
				{
					// Searches only three levels below the root, comparing both Name and
					// DisplayName. The first match found ends the search.
					foreach(Channel ch in cmsContext.RootChannel.Channels)
					{
						if ((ch.Name.ToLower() == StartChannel.ToLower()) || (ch.DisplayName.ToLower() == StartChannel.ToLower()))
						{
							chRootChannels = ch.Channels;
							objBaseChannel = ch;
							break;
						}

						if (ch.Channels.Count >0)
						{
							foreach (Channel childCh in ch.Channels)
							{
								if ((childCh.Name.ToLower() == StartChannel.ToLower()) || (childCh.DisplayName.ToLower() == StartChannel.ToLower()))
								{
									chRootChannels = childCh.Channels;
									objBaseChannel = childCh;
									break;								
								}

								if (childCh.Channels.Count >0)
								{
									foreach (Channel nChildCh in childCh.Channels)
									{
										if ((nChildCh.Name.ToLower() == StartChannel.ToLower()) || (nChildCh.DisplayName.ToLower() == StartChannel.ToLower()))
										{
											chRootChannels = nChildCh.Channels;
												objBaseChannel = nChildCh;
											break;								
										}
									}
								}
								// A break only leaves its own loop, so these checks pass a match
								// outward: a hit at the third level breaks the innermost loop,
								// this check breaks the middle one, and the one below breaks the
								// outer loop.
								if (objBaseChannel != null)
									break;
							}
						}
						if (objBaseChannel != null)
							break;
					}
				}
			}

			if (chRootChannels == null)
				return table;

			// When nothing matches within three levels, the root channel becomes the base.
			if (objBaseChannel == null)
				objBaseChannel = cmsContext.RootChannel;
			
			ancContent = new System.Web.UI.HtmlControls.HtmlAnchor();
			ancContent.HRef = objBaseChannel.Url;
			ancContent.Target=LinkTarget;

			// The base link is marked selected only when the request is in the base channel
			// itself; the link text is always the encoded display name inside a fixed span class.
			if (objBaseChannel == cmsContext.Channel)
				ancContent.InnerHtml = "<span class=selectedTopChannel>" + HttpUtility.HtmlEncode(objBaseChannel.DisplayName) + "</span>";
			else
				ancContent.InnerHtml = "<span class=nonselectedTopChannel>" + HttpUtility.HtmlEncode(objBaseChannel.DisplayName) + "</span>";
			
			tbcContent = new System.Web.UI.WebControls.TableCell();
			tbcContent.Wrap = false;
			tbcContent.Controls.Add(ancContent);
			tabContent.Cells.Add(tbcContent); 

			// The separator follows the base link; like every separator cell it receives Separator
			// as raw HTML.
			tbcContent = new System.Web.UI.WebControls.TableCell();
			tbcContent.Wrap = false;
			tbcContent.Text = Separator;
			tabContent.Cells.Add(tbcContent); 
						
			if (objBaseChannel.Channels.Count>0)
			{
				foreach (Channel ch in objBaseChannel.Channels)
				{
					Channel currentChannel = cmsContext.Channel;

					ancContent = new System.Web.UI.HtmlControls.HtmlAnchor();

					// A child is marked selected when the request is in it or in one of its direct
					// children. Example: with base /Channels and current channel
					// /Channels/News/Local, News is the parent and is selected; from
					// /Channels/News/Local/Archive, News would not be.
					if ((ch == currentChannel.Parent) || (ch == currentChannel))
						ancContent.InnerHtml = "<span class=selectedTopChannel>" + HttpUtility.HtmlEncode(ch.DisplayName) + "</span>";
					else
						ancContent.InnerHtml = "<span class=nonselectedTopChannel>" + HttpUtility.HtmlEncode(ch.DisplayName) + "</span>";

					ancContent.HRef = ch.Url;
					ancContent.Target=LinkTarget;

					tbcContent = new System.Web.UI.WebControls.TableCell();
					tbcContent.Wrap = false;
					tbcContent.Controls.Add(ancContent);
					tabContent.Cells.Add(tbcContent);


					// Each child gets a trailing separator too, so the row ends with one; unlike
					// the other cells, this one leaves wrapping at its default.
					tbcContent = new System.Web.UI.WebControls.TableCell();
					tbcContent.Text = Separator;
					tabContent.Cells.Add(tbcContent); 
				}
			}
			
			return table;
		}

		/// <summary>
		/// Called by the ASP.NET page framework to notify server controls that use composition-based implementation to create any child controls they contain in preparation for posting back or rendering.
		/// </summary>
		protected override void CreateChildControls()
		{
			// The table is built here rather than in Render, so it already exists as a child
			// control when rendering starts.
			base.CreateChildControls();

			System.Web.UI.WebControls.Table ourTable;
			ourTable = new System.Web.UI.WebControls.Table();
			
			this.PopulateNavigationTable(ourTable);

			this.Controls.Add(ourTable);
		}

		/// <summary>
		/// Renders the control to the specified output writer. 
		/// </summary>
		/// <param name="output">An  <see cref="T:System.Web.UI.HtmlTextWriter"></see> that represents the output stream to render HTML content on the client. </param>
		protected override void Render(HtmlTextWriter output) 
		{	
			// The base render writes the control's element with the child table inside it; Text is
			// then written after that element, outside it.
			base.Render(output);
			output.Write(Text);
        }
		#endregion

		#region Control Attributes

		/// <summary>
		/// Text that appears in design view.
		/// </summary>
		[
		Browsable(true),
		Category("Global Navigation"),
		Description("Text that appears in design view."),
		DefaultValue("Global Navigation")
		]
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
		/// Returning true makes the designer always write the value into the markup, even when it
		/// equals the DefaultValue attribute.
		/// </summary>
		private bool ShouldSerializeDesignText()
		{
			return true;
		}			

		/// <summary>
		/// Default CSS Style of the control.
		/// </summary>
		[
			Browsable(true),
			Category("Appearance"),
			Description("Default CSS Style for the control.")
		]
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
		/// Selected CSS Style of the control.
		/// </summary>
		[Browsable(true),
			Category("Appearance"),
			Description("Selected CSS Style for the control.")
		]
		public String SelectedCssClass
		{
			get
			{
				return this.selectedCssClass;
			}
			set
			{
				this.selectedCssClass=value;
			}
		}

		private bool ShouldSerializeSelectedCssClass()
		{
			return true;
		}

		/// <summary>
		/// The Channel name type used in the control.  Options are "DisplayName" and "Name"
		/// </summary>
		[Category("Global Navigation"),
		Description("The Channel name type used in the control. Options are 'DisplayName' and 'Name'.")]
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
		/// The separator HTML used in the control.
		/// </summary>
		[Category("Global Navigation"),
		Description("The separator HTML used in the control."),
		DefaultValue("|"),
		Browsable(true)
		]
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

		/// <summary>
		/// Start Channel
		/// </summary>
		[Category("Navigation"),
		Description("Start Channel"),
		DefaultValue("Channels"),
		Browsable(true)]
		public String StartChannel
		{
			get
			{
				return this.startChannel;
			}
			set
			{
				this.startChannel = value;
			}
		}
		private bool ShouldSerializeStartChannel()
		{
			return true;
		}
		
		/// <summary>
		/// Link Target
		/// </summary>
		[Category("Navigation"),
		Description("Link Target"),
		DefaultValue("_self"),
		Browsable(true)]
		public String LinkTarget
		{
			get
			{
				return this.linkTarget;
			}
			set
			{
				this.linkTarget = value;
			}
		}

		private bool ShouldSerializeLinkTarget()
		{
			return true;
		}


		#endregion
	}

}

/// <summary>
/// McmsSpsWebControlLibrary
/// </summary>
using System;
using System.Collections;
using System.Drawing;
using System.Web;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.ContentManagement.Publishing;
using McmsSpsWebControlLibrary.Design;
using Microsoft.ContentManagement.Publishing.Extensions.Placeholders;
using System.Diagnostics;

namespace McmsSpsWebControlLibrary
{
	#region namespace documentation
	/// <summary>
	///	 <p> This namespace contains all the avaliable navigation and summary 
	///	 controls for MCMS when used. All the properties have .Net Intellisense
	///	 within Visual Studio .Net</p>
	/// </summary>
	/// <remarks>
	///	 <p><em>Left Navigation Control:</em> The control allows for the customization 
	///	 of the navigation by start channel and by the type of name shown.</p>	
	///	 <p><em>Summary Control:</em> This control presents a basic summary of what 
	///	 is in a particular channel which includes: the Name of the posting and the 
	///	 body text of either a page or a notforsubmission page. The control also 
	///	 contains the ability to limit the number of characters shown per posting.</p>		
	///	<p>Mcms - Microsoft Content Management System</p>
	///	<p>Sps - Site Packaging Studio</p>
	/// </remarks>
	/// <example>
	///	 <p>Check the documentation in the provided manual</p>
	/// </example>
	/// <version>Version 1.0</version>
	/// <lastmodified>November 2002</lastmodified>
	#endregion
	#region Summary documentation
	/// <summary>
	/// This control presents a basic summary of what is in a particular 
	///	 channel which includes: the Name of the posting and a placeholder 
	///	 of either a page or a notforsubmission page. The control 
	///	 also contains the ability to limit the number of characters 
	///	 shown per posting.
	///	</summary>
	///	<example>
	///	 <code>
	///	&lt;cc1:McmsSummary id="McmsSummary1" ToolTip="Control" style="Z-INDEX: 101; LEFT: 56px; POSITION: absolute; TOP: 48px" runat="server" CharactersToShow="50" HiddenPage="Tips" McmsPhName="Text" SummaryChannel="Channels/ChannelSite">
	///	 &lt;CssClass&gt;WebVisual&lt;/CssClass&gt;
	///	 &lt;McmsObjectName&gt;Name&lt;/McmsObjectName&gt;
	///	 &lt;DesignText&gt;Mcms Summary&lt;/DesignText&gt;
	///	&lt;/cc1:McmsSummary&gt;
	/// </code>
	///	</example>
	/// <example>
	///	 <p>To use in the control you have to register the assembly as such :</p>
	///	 < % @ Register TagPrefix=&quot;cc1&quot; Namespace=&quot;McmsSpsWebControlLibrary&quot; 
	///	 Assembly=&quot;McmsSpsWebControlLibrary&quot; % >
	/// </example>
	/// <version>Version 1.0</version>
	/// <lastmodified>November 2002</lastmodified>
	#endregion
	#region ToolboxBitmap and ToolboxData
	[	
	ToolboxData("<{0}:McmsSummary runat=server></{0}:McmsSummary>"), 
	ToolboxBitmap(typeof(McmsSummary),"MCMSToolBoxImage.bmp"), 
	Designer(typeof(McmsSummaryDesigner))
	]
	#endregion
	public class McmsSummary: WebControl,INamingContainer 
	{
		#region Local Variables
		private string		var_Text;
		private string		var_DesignText;
		private string		var_CssClass;
		private string      var_HidePageName;
		private string      var_SummaryChannel;
		/// <summary>
		/// Defaults to 0. With no value set, every non-empty excerpt is cut to an empty string.
		/// </summary>
		private int			var_Characters;
		/// <summary>
		/// Placeholder read for each posting's excerpt. An empty name leaves the excerpt cells
		/// empty.
		/// </summary>
		private string      var_phName = "Title";
		private enumMcmsObjectNameOptions enumMcmsObjectName;
		#endregion
		#region Enumerators
		/// <summary>
		/// <p>Enumerator used to determine the type of name to present to 
		/// the administrator controlling the output of the MCMS channel / posting name.</p>
		/// </summary>
		public enum enumMcmsObjectNameOptions
		{
			///<summary>Name of Posting or Channel</summary>
			Name,
			///<summary>Display Name of Posting or Channel</summary>
			DisplayName
		}
		#endregion
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public McmsSummary()
		{
			string delimiter = " :: ";
			Trace.WriteLine (DateTime.Now + delimiter + 
				"Control" + delimiter + 
				"Summary Control" + delimiter + 
				"This is the constructor for the Summary Control.");
			Trace.Flush();
		}
		#endregion
		#region Public Properties

		/// <summary>
		/// Sets and Gets the Text String to display.
		/// </summary>
		[DefaultValue(""), Category("Appearance"), Bindable(true)]
		public string Text
		{
			get 
			{
				return var_Text;
			}		
			set 
			{
				var_Text=value;
			}
		}

		/// <summary>
		/// Sets and Gets the Design time text.
		///	 <value>
		///	  This sets what the designer puts in when the designer view is shown for the 
		///   current control. It can be left blank, but in larger pages the designer
		///   time html code is very confusing to read. The text to show at design time 
		///   is displayed for you to ease in page design and debugging. It can be 
		///   left blank.
		///  </value>
		///	 <example>
		///	  This code could look like this as an example, the image below shows how it 
		///   can be done. We place the code for a faux 
		///   left nav right into the designer panel. This is designer only code and is 
		///   not used in the published page.
		///   <code>
		///	  &lt;table bgcolor=#cccccc border=1>
		///   &lt;tr>
		///	  &lt;td background="/mcms_sps/img/navBack.gif">&lt;img border="0" src="/mcms_sps/img/spacer.gif">&lt;br>&lt;/td>
		///   &lt;td valign=top background="/mcms_sps/img/navBack.gif">Mcms&lt;ul>
		///     &lt;li>&lt;a href="#">&lt;font color="#cc6633">Mcms&lt;/font>&lt;/a>&lt;ul>
		///       &lt;li>&lt;a href="#">News&lt;/a>&lt;/li>
		///	       &lt;li>&lt;a href="#">Resources&lt;/a>&lt;/li>
		///	       &lt;li>&lt;a href="#">Deployment&lt;/a>&lt;/li>
		///	       &lt;li>&lt;a href="#">Downloads&lt;/a>&lt;/li>
		///       &lt;/ul>
		///     &lt;/li>
		///   &lt;/ul>
		///   &lt;/td>
		///   &lt;td background="/mcms_sps/img/navBack.gif">&lt;img border="0" src="/mcms_sps/img/spacer.gif">&lt;br>&lt;/td>
		///   &lt;/tr>
		///   &lt;/table></code>
		///   The results is then displayed as such in the designer view as shown below :
		///   <img border="1" src="/mcms_sps/img/FauxLeftNav.gif" alt="Design Time Text">
		///	 </example>
		/// </summary>
		[Category("Summary"), Browsable(true), DefaultValue("Mcms Summary"), Description("Text that appears in design view.")]
		public string DesignText
		{
			get { return var_DesignText; }
			set { var_DesignText=value; }
		}
		/// <summary>
		/// Tells ASP.Net to serialize out the property
		/// <example>
		///	 This is taken out of the Northwind data binding sample
		///	 <code>private bool ShouldSerializeQuantityPerUnit() { return true; }</code>
		///	 refer to the following for more details:
		///	 http://samples.gotdotnet.com/cdata/databinding/DataBinding_Cs.Doc/CreatingCustomControlDesigner.htm
		/// </example>
		/// </summary>
		/// <returns>Always true.</returns>
		/// <lastmodified>November 2002</lastmodified>
		private bool ShouldSerializeDesignText() { return true; }

		/// <summary>
		/// Sets and Gets the style of the channel or posting, based on our
		/// enumNameOptions which correlates to Channel.Name or Channel.DisplayName
		/// </summary>
		[Category("Summary"), Description("The name type used in the summary. Options are 'DisplayName' and 'Name'.")]
		public enumMcmsObjectNameOptions McmsObjectName
		{
			get { return enumMcmsObjectName; }
			set { enumMcmsObjectName = value; }
		}
		/// <summary>
		/// Tells ASP.Net to serialize out the property
		/// <example>
		///	 This is taken out of the Northwind data binding sample
		///	 <code>private bool ShouldSerializeQuantityPerUnit() { return true; }</code>
		///	 refer to the following for more details:
		///	 http://samples.gotdotnet.com/cdata/databinding/DataBinding_Cs.Doc/CreatingCustomControlDesigner.htm
		/// </example>
		/// </summary>
		/// <returns>Always true.</returns>
		/// <lastmodified>November 2002</lastmodified>
		private bool ShouldSerializeMcmsObjectName() { return true; }

		/// <summary>
		/// Sets and Gets the style of the summary placeholder that 
		///	 we are caputuring to present in the summary.
		///	 <example>
		///  <p>Default value: "Title"</p>
		///	 </example>
		/// </summary>
		[DefaultValue("Title"), Description("The placeholder name used to show content."), Category("Summary")]
		public string McmsPhName
		{
			get { return var_phName; }
			set { var_phName = value; }
		} 
		/// <summary>
		/// Tells ASP.Net to serialize out the property
		/// <example>
		///	 This is taken out of the Northwind data binding sample
		///	 <code>private bool ShouldSerializeQuantityPerUnit() { return true; }</code>
		///	 refer to the following for more details:
		///	 http://samples.gotdotnet.com/cdata/databinding/DataBinding_Cs.Doc/CreatingCustomControlDesigner.htm
		/// </example>
		/// </summary>
		/// <returns>Always true.</returns>
		/// <lastmodified>November 2002</lastmodified>
		private bool ShouldSerializeMcmsPhName() { return true; }

		/// <summary>Sets and Gets the CssClass String to use.</summary>
		[Description("Default CSS Style for the control."), Category("Appearance"), Browsable(true)]
		public override string CssClass
		{
			get 
			{
				return var_CssClass;
			}
			set 
			{
				var_CssClass = value;
			}
		}
		/// <summary>
		/// Tells ASP.Net to serialize out the property
		/// <example>
		///	 This is taken out of the Northwind data binding sample
		///	 <code>private bool ShouldSerializeQuantityPerUnit() { return true; }</code>
		///	 refer to the following for more details:
		///	 http://samples.gotdotnet.com/cdata/databinding/DataBinding_Cs.Doc/CreatingCustomControlDesigner.htm
		/// </example>
		/// </summary>
		/// <returns>Always true.</returns>
		/// <lastmodified>November 2002</lastmodified>
		private bool ShouldSerializeCssClass() { return true; }

		/// <summary>
		/// Gets and Sets the name of the posting left out of the summary.
		/// </summary>
		[Description("Optional hidden page name."), Category("Summary")]
		public string HiddenPage
		{
			get { return var_HidePageName; }
			set { var_HidePageName = value; }
		}
		/// <summary>
		/// Tells ASP.Net to serialize out the property
		/// <example>
		///	 This is taken out of the Northwind data binding sample
		///	 <code>private bool ShouldSerializeQuantityPerUnit() { return true; }</code>
		///	 refer to the following for more details:
		///	 http://samples.gotdotnet.com/cdata/databinding/DataBinding_Cs.Doc/CreatingCustomControlDesigner.htm
		/// </example>
		/// </summary>
		/// <returns>Always true.</returns>
		/// <lastmodified>November 2002</lastmodified>
		private bool ShouldSerializeHiddenPage() { return true; }	

		/// <summary>
		/// Summary Character Limit to show in the control.
		/// </summary>
		[Description("Summary character limit."), Category("Summary")]
		public int CharactersToShow
		{
			get { return var_Characters; }
			set { var_Characters = value; }
		}
		/// <summary>
		/// Tells ASP.Net to serialize out the property
		/// <example>
		///	 This is taken out of the Northwind data binding sample
		///	 <code>private bool ShouldSerializeQuantityPerUnit() { return true; }</code>
		///	 refer to the following for more details:
		///	 http://samples.gotdotnet.com/cdata/databinding/DataBinding_Cs.Doc/CreatingCustomControlDesigner.htm
		/// </example>
		/// </summary>
		/// <returns>Always true.</returns>
		/// <lastmodified>November 2002</lastmodified>
		private bool ShouldSerializeCharactersToShow() { return true; }

		/// <summary>
		/// <p>Allows you to put in a channel you wish to highlight in the Summary. If left
		///	 blank, the current channel is summarized.</p>
		/// </summary>
		[Category("Summary"), Description("Channel to summarize. Blank equals current")]
		public string SummaryChannel
		{
			get { return var_SummaryChannel; }
			set { var_SummaryChannel = value; }
		}
		/// <summary>
		/// Tells ASP.Net to serialize out the property
		/// <example>
		///	 This is taken out of the Northwind data binding sample
		///	 <code>private bool ShouldSerializeQuantityPerUnit() { return true; }</code>
		///	 refer to the following for more details:
		///	 http://samples.gotdotnet.com/cdata/databinding/DataBinding_Cs.Doc/CreatingCustomControlDesigner.htm
		/// </example>
		/// </summary>
		/// <returns>Always true.</returns>
		/// <lastmodified>November 2002</lastmodified>
		private bool ShouldSerializeSummaryChannel() { return true; }
		#endregion
		#region Public Methods and Functions

		/// <summary>
		/// Adds the postings of a channel, except the hidden page, to the list.
		/// </summary>
		/// <param name="chChannel">Channel</param>
		/// <param name="arSummaryArray">Posting list</param>
		/// <returns>The posting list</returns>
		public ArrayList SummaryArray(Channel chChannel, ArrayList arSummaryArray)
		{			
			CmsHttpContext cntMCMSContext = CmsHttpContext.Current;
			
			//---------------------------------------------------
			// Checks to see if the channel exists, if not return
			//---------------------------------------------------
			if (chChannel == null)
		    	return arSummaryArray;
			

			//-----------------------------------------
			// Check to see if the channel has results
			//-----------------------------------------
			if (chChannel.Postings.Count > 0)
			{
				//-----------------------
				//add postings to arraylist
				//-----------------------
				foreach (Posting pst in chChannel.Postings)
				{
					// This is an exact, case-sensitive comparison on Name. With HiddenPage left
					// null, every posting that has a name is added.
					if (pst.Name != HiddenPage)
						arSummaryArray.Add(pst);
				} 
			}
			//------------------------
			//return posting array
			//------------------------
			return arSummaryArray;
		}				
		/// <summary>
		/// Builds the summary control with the required tables and HTML
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls ();
			Table tblCurTable = new Table();
			PopulateSummaryTable(tblCurTable);
			this.Controls.Add(tblCurTable);
		}
		 
		/// <summary>
		/// Populates the table with child controls.
		/// </summary>
		/// <param name="table">Table currently being generated.</param>
		private Table PopulateSummaryTable(Table table)
		{
			CmsHttpContext cntMCMSContext = CmsHttpContext.Current;
			// If setting the CSS class throws, an empty table is returned and no postings are
			// listed.
			if (this.CssClass != null)
			{
                 try
				 {
					 table.CssClass = this.CssClass;
				 }
				 catch
				 {
					 return table;
				 }
			}

			TableRow trwCurRow;
			TableCell tclCurCell;
			HtmlAnchor ancCurAnchor;
			ArrayList arSummaryArray = new ArrayList();
			Channel objChannel;
			// Null or an empty string means "current channel".
			if (SummaryChannel == null || SummaryChannel == "")
				objChannel = cntMCMSContext.Channel;
			else
				objChannel = (Channel)cntMCMSContext.Searches.GetByPath(SummaryChannel);
				
			if (objChannel == null)
				return table ;
			arSummaryArray = SummaryArray(objChannel, arSummaryArray);						
	
			// Postings are listed in reverse of the channel's collection order.
			arSummaryArray.Reverse();

			if (arSummaryArray.Count > 0)
			{
				// Each posting adds two rows: a link row with the name, then an excerpt row.
				foreach (Posting cpPosting in arSummaryArray)
				{
					trwCurRow = new TableRow();
					table.Rows.Add(trwCurRow);
					ancCurAnchor = new HtmlAnchor();
					
					//--------------------------------------------------------
					//Determines the output format of the summary information
					//--------------------------------------------------------
					if (McmsObjectName.ToString() == "Name")
						ancCurAnchor.InnerHtml = HttpUtility.HtmlEncode(cpPosting.Name);
					else
						ancCurAnchor.InnerHtml = HttpUtility.HtmlEncode(cpPosting.DisplayName);
					
					ancCurAnchor.HRef = cpPosting.Url;
					tclCurCell = new TableCell();
					tclCurCell.Controls.Add(ancCurAnchor);
					tclCurCell.Wrap = false;
					trwCurRow.Cells.Add(tclCurCell);

					trwCurRow = new TableRow();
					table.Rows.Add(trwCurRow);
					tclCurCell = new TableCell();

					//Place holder attention block
                    string s_phName = McmsPhName;					
					if (s_phName.Length>0)
					{						
						HtmlPlaceholder hplTest;
						try
						{
							// A placeholder that is missing or of another type gives no excerpt. If
							// the lookup throws, the table built so far is returned. Remaining
							// postings are dropped, and this row has no excerpt cell.
							hplTest = cpPosting.Placeholders[s_phName] as HtmlPlaceholder;
						}
						catch 
						{
							return table;
						}
						if (hplTest != null)
						{				
							// Cut by characters. For example, 120 characters of text with
							// CharactersToShow 50 keeps the first 50. CharactersToShow must not be
							// negative, or Substring throws. The text is not encoded, so it
							// renders as HTML.
							if (hplTest.Text.Length > CharactersToShow)
								tclCurCell.Text = hplTest.Text.Substring(0,CharactersToShow);
							else
								tclCurCell.Text = hplTest.Text;
							tclCurCell.Wrap = false;
						}
					}
					// The excerpt cell is added even when empty, so each posting always takes two
					// rows.
					trwCurRow.Cells.Add(tclCurCell);
				} 
			}
			return table; 
		}
		/// <summary>
		///	Renders the control down to the serializer.
		/// </summary>
		/// <param name="output"></param>
		protected override void Render(System.Web.UI.HtmlTextWriter output) 
		{
			// This adds nothing to WebControl rendering. The table comes from CreateChildControls.
			base.Render (output);
		}
		#endregion
	}
}

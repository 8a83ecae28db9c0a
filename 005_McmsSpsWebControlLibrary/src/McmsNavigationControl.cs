/// <summary>
/// McmsSpsWebControlLibrary
/// </summary>
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Drawing;
using Microsoft.Web.UI.WebControls;
using Microsoft.ContentManagement.Publishing;
using McmsSpsWebControlLibrary.Design;
using System.Diagnostics;

namespace McmsSpsWebControlLibrary
{
	#region namespace documentation
	/// <summary>
	///	 <p>This namespace contains all the avaliable navigation and summary 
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
	#region Left Navigation Control documentation
	/// <summary>
	/// <p>The Left Navigation Control allows you to customize how a tree is displayed
	///	 within your web interface.</p>
	/// <p>Considering the advancements in user interface with the MCMS interface in 
	/// version 2.0 and the release of Macromedia's Contribute based on how MCMS works,
	/// the concept of a Left navigation control is still one of the best interface 
	/// additions to this product.</p>
	/// </summary>
	/// <requirements>
	/// <p>Microsoft .Net Framework</p>
	/// <p>Microsoft Connect for ASP .NET</p>
	/// <p>&#160;< % @ Register TagPrefix=&quot;cc1&quot; Namespace=&quot;McmsSpsWebControlLibrary&quot; 
	///    Assembly=&quot;McmsSpsWebControlLibrary&quot; % ></p>		
	/// </requirements>
	/// <samples>
	/// <p>&lt;cc1:McmsNavigationControl id=&quot;McmsNavigationControl1&quot; style=&quot;Z-INDEX: 102; LEFT: 8px; POSITION: absolute; TOP: 8px&quot; runat=&quot;server&quot; NameOptions=&quot;Name&quot; HiddenPage=&quot;HiddenName&quot; &gt;
	///	   &lt;CssClass&gt;Navigation&lt;/CssClass&gt;
	///	   &lt;StartChannel&gt;Channels/ChannelSite&lt;/StartChannel&gt;
	///	   &lt;LinkTarget&gt;_blank&lt;/LinkTarget&gt;
	///	   &lt;Text&gt;Left Navigation Control&lt;/Text&gt;
	/// &lt;/cc1:McmsNavigationControl&gt;</p>
	/// </samples>
	/// <version>Version 1.0</version>
	/// <lastmodified>November 2002</lastmodified>
	#endregion
	#region ToolboxBitmap and ToolboxData
	[
	ToolboxData("<{0}:McmsNavigationControl runat=server></{0}:McmsNavigationControl>"),
	ToolboxBitmap(typeof(McmsNavigationControl),"MCMSToolBoxImage.bmp"),
	Designer(typeof(McmsNavigationDesigner))
	]
	#endregion
	public class McmsNavigationControl : TreeView
	{
		#region Local Variables
		private string		var_Text;
		private string		var_DesignText;
		private string		var_CssClass;			
		private string      var_HidePageName;
		/// <summary>
		/// Default start path. A value that is no channel's path is searched for by name or display
		/// name, and an unmatched value falls back to the root channel.
		/// </summary>
		private string      var_StartChannel = "Channels";
		private string      var_LinkTarget = "_self";
		private string		var_ChannelStyle = "color : #cc6633;text-decoration : none; font-weight:bold;";
		private string		var_PostingStyle = "margin-center : 1em;color : #cc6633;text-decoration : none;margin-left : 0px;";
		/// <summary>
		/// Left unset, this is Name, the first enum member, so node text uses Name unless
		/// DisplayName is chosen.
		/// </summary>
		private enumNameOptions enumNameOption;
		/// <summary>
		/// Set by CreateChildControls or FindStartChannel, and read by CreateTree to know where to
		/// stop walking up from the current channel.
		/// </summary>
		private Channel     CurrentStartChannel = null;
		#endregion
		#region Enumerators
		/// <summary>
		/// <p>Enumerator used to determine the type of name to present to 
		/// the administrator controlling the output of the MCMS channel / posting name.</p>
		/// </summary>
		public enum enumNameOptions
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
		public McmsNavigationControl()
		{
			// This only writes to System.Diagnostics trace listeners, so it runs at design time as
			// well as at run time.
			string delimiter = " :: ";
			Trace.WriteLine (DateTime.Now + delimiter + 
				"Control" + delimiter + 
				"Left Navigation Control" + delimiter + 
				"This is the constructor for the Left Navigation Control.");
			Trace.Flush();
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// Sets and Gets the Text to show in this control.
		/// </summary>
		[DefaultValue("Left Navigation Control"),Bindable(true),Category("Appearance")]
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
		/// <p>Sets and Gets the Start Channel to show in the navigation control.</p>
		/// <value> Gets the Start Channel name, Sets to default "Channels"</value>
		/// </summary>
		[Description("Start Channel"), DefaultValue("Channels"), Browsable(true), Category("Navigation")]
		public string StartChannel
		{
			get { return var_StartChannel; }
			set { var_StartChannel = value;}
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
		private bool ShouldSerializeStartChannel() { return true; }

		/// <summary>
		/// <p>Sets and Gets the Link Target of the control.</p>
		/// <value>Defaults to, "_self"</value>
		/// <example>
		///	 <p>.Net Possibilities - _top, _self, _blank</p>
		/// </example>
		/// </summary>
		[Browsable(true), DefaultValue("_self"), Description("Link Target"), Category("Navigation")]
		public string LinkTarget
		{
			get { return var_LinkTarget; }
			set { var_LinkTarget = value; }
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
		private bool ShouldSerializeLinkTarget() { return true; }

		/// <summary>
		/// Sets and Gets the style of the channel or posting, based on our
		/// enumNameOptions which correlates to Channel.Name or Channel.DisplayName
		/// </summary>
		[Category("LeftNavigation"), Description("The Channel name type used in the breadcrumb. Options are 'DisplayName' and 'Name'.")]
		public enumNameOptions NameOptions
		{
			get { return enumNameOption; }
			set { enumNameOption = value; }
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
		private bool ShouldSerializeNameOpions() { return true; }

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
		/// 
		///	 <example>
		///	  The design html source for the document above can be implemented as such :
		///   <code>&lt;cc1:McmsNavigationControl class="BorderNavigation" ToolTip="border" DesignText="&lt;table bgcolor=#cccccc border=1>&lt;tr>&lt;td background=&quot;/mcms_sps/img/navBack.gif&quot;>&lt;img border=&quot;0&quot; src=&quot;/mcms_sps/img/spacer.gif&quot;>&lt;br>&lt;/td>&lt;td valign=top background=&quot;/mcms_sps/img/navBack.gif&quot;>Mcms&lt;ul>&lt;li>&lt;a href=&quot;#&quot;>&lt;font color=&quot;#cc6633&quot;>Mcms&lt;/font>&lt;/a>&lt;ul>&lt;li>&lt;a href=&quot;#&quot;>News&lt;/a>&lt;/li>&lt;li>&lt;a href=&quot;#&quot;>Resources&lt;/a>&lt;/li>&lt;li>&lt;a href=&quot;#&quot;>Deployment&lt;/a>&lt;/li>&lt;li>&lt;a href=&quot;#&quot;>Downloads&lt;/a>&lt;/li>&lt;/ul>&lt;/li>&lt;/ul>&lt;/td>&lt;td background=&quot;/mcms_sps/img/navBack.gif&quot;>&lt;img border=&quot;0&quot; src=&quot;/mcms_sps/img/spacer.gif&quot;>&lt;br>&lt;/td>&lt;/tr>&lt;/table>" id="leftnav" style="Z-INDEX: 102; LEFT: 8px; POSITION: absolute; TOP: 8px" LinkTarget = "_blank" runat=server StartChannel="channels" ForeColor="Black"></cc1:McmsNavigationControl></code></example>
		/// </summary>
		[Category("Navigation"), Browsable(true), DefaultValue("LeftNavigation"), Description("Text that appears in design view.")]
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

		/// <summary>Sets and Gets the CssClass String to use.</summary>
		[Category("Appearance"), Browsable(true), Description("Default CSS Style for the control.")]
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
		/// Sets and Gets the optional hidden page name.
		/// </summary>
		[Category("LeftNavigation"), Description("Optional hidden page name.")]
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
		#endregion
		#region Public Methods and Functions

		/// <summary>
		/// Builds the left navigation control.
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			CmsHttpContext cntMcmsContext;
			ChannelCollection chlTopLevelChannels;
			
			//-----------------------------------------------------
			//Find out where we are to handle relationship queries
			//-----------------------------------------------------
			cntMcmsContext = CmsHttpContext.Current;
			Page.Trace.Write("Navigation Control", "Finding Parent Channel");
			
			//-----------------------------------------------
			//Get the rootchannel children channel collection
			//-----------------------------------------------
			chlTopLevelChannels = cntMcmsContext.RootChannel.Channels;

			//---------------------------------------------------------------------
			//Get Start Channel specified in property else just use root of Channels
			//---------------------------------------------------------------------
			if (StartChannel.ToLower() == cntMcmsContext.RootChannel.Name.ToLower())
				CurrentStartChannel = cntMcmsContext.RootChannel;
			else if (!(cntMcmsContext.Searches.GetByPath(StartChannel) is Channel))
				FindStartChannel(cntMcmsContext.RootChannel.Channels);
			else
				CurrentStartChannel = cntMcmsContext.Searches.GetByPath(StartChannel) as Channel;

			//--------------------------------------------
			//If we didn't find the channel, set to "Root"
			//--------------------------------------------
			if (CurrentStartChannel == null)
				  CurrentStartChannel = cntMcmsContext.RootChannel;

			// Clear the nodes first so that calling this method again does not add the tree twice.
			this.Nodes.Clear();

			TreeNodeType   TopTree	= new TreeNodeType();
			TreeNodeType   subTree	= new TreeNodeType();
			TreeNode	   node	= new TreeNode();

			// Two node types are added on every call to CreateChildControls. Nodes here never set
			// a type, so these only fill the collection.
			this.TreeNodeTypes.Add(TopTree);
			this.TreeNodeTypes.Add(subTree);

			// This node is only a temporary container. Its children become the top-level nodes
			// below, and it is then removed, so the start channel itself never shows.
			node.ID=("Root");
			// The start channel's text always uses Name and ignores NameOptions. It only matters
			// while the node is used as the container.
			node.Text = HttpUtility.HtmlEncode(CurrentStartChannel.Name);
			node.NavigateUrl = CurrentStartChannel.Url;
			node.Target=(LinkTarget);
			node.DefaultStyle=(CssCollection.FromString(var_ChannelStyle));
			node.SelectedStyle=(CssCollection.FromString(var_ChannelStyle));
			
			//--------------------------------------------------
			//call the new recursive function to build the tree                
			//--------------------------------------------------
			if ((CurrentStartChannel.Channels!=null) && (CurrentStartChannel.Channels.Count > 0))            
			{
				CreateTree(CurrentStartChannel, node);	
			}
			CreatePostings(CurrentStartChannel,node);

			node.Expandable = ExpandableValue.CheckOnce;
            
			// Copies are added to this.Nodes so the temporary container can be removed without
			// taking its children with it.
			foreach(TreeNode childNode in node.Nodes)
			{
				this.Nodes.Add((TreeNode)childNode.Clone());
			}

			node.Remove();
			// ExpandLevel 1 and SelectExpands are set after the nodes are built. Branches on the
			// current path already had Expanded set in CreateTree.
			this.ExpandLevel = 1;
			this.SelectExpands = true;

		}
		/// <summary>
		/// Creates the navigation tree recursively.
		/// </summary>
		/// <param name="currentChannel">current channel to process</param>
		/// <param name="parentNode">parent navigation node</param>
		private void CreateTree(Channel currentChannel, TreeNode parentNode)
		{
			if ((currentChannel.Channels!=null) && (currentChannel.Channels.Count > 0))            
			{
				foreach (Channel subChannel in currentChannel.Channels)
				{
					TreeNode subChannelNode = new TreeNode();
					
					//--------------------------------------------------------
					//Determines the output format of the navigation structure
					//--------------------------------------------------------
					if (NameOptions.ToString() == "Name")
						subChannelNode.Text = HttpUtility.HtmlEncode(subChannel.Name.Trim());
					else
						subChannelNode.Text = HttpUtility.HtmlEncode(subChannel.DisplayName.Trim());

					subChannelNode.NavigateUrl = subChannel.Url;
					subChannelNode.Target=(LinkTarget);
					subChannelNode.DefaultStyle=(CssCollection.FromString(var_ChannelStyle));
					subChannelNode.SelectedStyle=(CssCollection.FromString(var_ChannelStyle));
					parentNode.Nodes.Add(subChannelNode);

					// The current channel itself is expanded. Otherwise the walk below checks
					// whether this sub channel is one of its ancestors.
					if (CmsHttpContext.Current.Channel == subChannel)
						subChannelNode.Expanded = true;
					else
					{	
						//------------------------
						//It has to be a posting?
						//------------------------
						Channel tempChannel = CmsHttpContext.Current.Channel.Parent;
						bool expandNode = false;
                       // The walk stops at the start channel or past the root. An ancestor above
                       // the start channel never expands a node.
                       while (tempChannel != this.CurrentStartChannel && tempChannel != null)
						{
							if (tempChannel == subChannel)
							{
								expandNode = true;
								break;
							}
						    tempChannel = tempChannel.Parent;
						}
						if (expandNode)
							subChannelNode.Expanded = true;
						else
							subChannelNode.Expanded = false;
					}

					// Always shows an expand marker, even on nodes left collapsed and unfilled.
					// That lets the user open them, although their children were never built.
					subChannelNode.Expandable = ExpandableValue.Always;
					
					// Only expanded nodes are filled. A collapsed node has no child nodes in this
					// tree.
					if (subChannelNode.Expanded)
					{
						CreateTree (subChannel, subChannelNode);
						CreatePostings (subChannel, subChannelNode);
					}
				}
			}			
		}
		/// <summary>
		/// Creates the navigation tree inluding postings.
		/// </summary>
		/// <param name="currentChannel">Current Channel to process</param>
		/// <param name="currentNode">Current node to process</param>
		private void CreatePostings(Channel currentChannel, TreeNode currentNode)
		{	
			if ((currentChannel.Postings!=null) && (currentChannel.Postings.Count > 0))            
			{                
				foreach (Posting subPosting in currentChannel.Postings)
				{
					// Postings named "default", in any case and with surrounding spaces ignored,
					// and the hidden page are left out of the tree.
					if (subPosting.Name.Trim().ToLower() != "default" && subPosting.Name != HiddenPage)
					{
						TreeNode subPostingNode = new TreeNode();
						
						//--------------------------------------------------------
						//Determines the output format of the navigation structure
						//--------------------------------------------------------
						if (NameOptions.ToString() == "Name")
							subPostingNode.Text = HttpUtility.HtmlEncode(subPosting.Name.Trim());
						else
							subPostingNode.Text = HttpUtility.HtmlEncode(subPosting.DisplayName.Trim());

						subPostingNode.NavigateUrl = subPosting.Url;
						subPostingNode.Target=(LinkTarget);
						subPostingNode.DefaultStyle=(CssCollection.FromString(var_PostingStyle));
						subPostingNode.SelectedStyle=(CssCollection.FromString(var_PostingStyle));
						currentNode.Nodes.Add(subPostingNode);
					}
				}
			}			
		}        
		/// <summary>
		/// Recursive function to process and find the Start channel based on the supplied 
		/// name or DisplayName of the channel.
		/// </summary>
		/// <param name="colRootChannels">Root channels collection to process.</param>
		private void FindStartChannel(ChannelCollection colRootChannels)
		{
			// An empty collection leaves CurrentStartChannel unchanged.
			if (colRootChannels.Count > 0)
			{
				foreach (Channel tempChannel in colRootChannels)
				{
					if (tempChannel.Name.ToLower() == StartChannel.ToLower() || tempChannel.DisplayName.ToLower() == StartChannel.ToLower()) 
					{
						this.CurrentStartChannel = tempChannel;
						break;
					}
					else
					{
						// Recursion goes one level per child channel, so a very deep channel tree
						// means a deep call stack. The first match found ends the search.
						if (tempChannel.Channels.Count > 0)
							FindStartChannel(tempChannel.Channels);
						if (this.CurrentStartChannel != null)
							break;
					}
				}
			}			
		}
		#endregion
	}
}

// Stand-in for the IE Web Controls (Microsoft.Web.UI.WebControls): a TreeView rendered as nested
// lists of links, and a Toolbar that renders its child controls.
using System;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
	public enum ExpandableValue
	{
		Auto,
		Always,
		CheckOnce
	}

	/// <summary>Inline style text for a node's link.</summary>
	public class CssCollection
	{
		private string style;

		public static CssCollection FromString(string style)
		{
			CssCollection css = new CssCollection();
			css.style = style;
			return css;
		}

		public override string ToString()
		{
			return style;
		}
	}

	public class TreeNodeType
	{
	}

	public class TreeNodeTypeCollection : Collection<TreeNodeType>
	{
	}

	public class TreeNodeCollection : Collection<TreeNode>
	{
		protected override void InsertItem(int index, TreeNode item)
		{
			item.Owner = this;
			base.InsertItem(index, item);
		}
	}

	public class TreeNode
	{
		private TreeNodeCollection nodes = new TreeNodeCollection();
		internal TreeNodeCollection Owner;

		public string ID { get; set; }
		public string Text { get; set; }
		public string NavigateUrl { get; set; }
		public string Target { get; set; }
		public CssCollection DefaultStyle { get; set; }
		public CssCollection SelectedStyle { get; set; }
		public ExpandableValue Expandable { get; set; }
		public bool Expanded { get; set; }

		public TreeNodeCollection Nodes
		{
			get { return nodes; }
		}

		/// <summary>A copy of this node and its descendants, in no collection.</summary>
		public object Clone()
		{
			TreeNode copy = (TreeNode)MemberwiseClone();
			copy.Owner = null;
			copy.nodes = new TreeNodeCollection();
			foreach (TreeNode child in nodes)
				copy.nodes.Add((TreeNode)child.Clone());
			return copy;
		}

		public void Remove()
		{
			if (Owner != null)
				Owner.Remove(this);
		}

		/// <summary>The link, then the children when the node is expanded; Text is written as given.</summary>
		internal void Render(HtmlTextWriter writer)
		{
			writer.Write("<li><a href=\"" + HttpUtility.HtmlAttributeEncode(NavigateUrl) + "\" target=\"" + HttpUtility.HtmlAttributeEncode(Target) + "\" style=\"" + HttpUtility.HtmlAttributeEncode(Convert.ToString(DefaultStyle)) + "\">" + Text + "</a>");
			if (Expanded)
				TreeView.RenderNodes(writer, nodes);
			writer.Write("</li>");
		}
	}

	public class TreeView : WebControl
	{
		private readonly TreeNodeCollection nodes = new TreeNodeCollection();
		private readonly TreeNodeTypeCollection treeNodeTypes = new TreeNodeTypeCollection();

		public TreeNodeCollection Nodes
		{
			get { return nodes; }
		}

		public TreeNodeTypeCollection TreeNodeTypes
		{
			get { return treeNodeTypes; }
		}

		/// <summary>
		/// ExpandLevel and SelectExpands are only stored, and Render reads neither. In the IE Web
		/// Controls tree they set how many levels are open at first and whether selecting a node
		/// expands it.
		/// </summary>
		public int ExpandLevel { get; set; }

		public bool SelectExpands { get; set; }

		protected override void Render(HtmlTextWriter writer)
		{
			EnsureChildControls();
			writer.Write("<div class=\"" + HttpUtility.HtmlAttributeEncode(CssClass) + "\">");
			RenderNodes(writer, nodes);
			writer.Write("</div>");
		}

		internal static void RenderNodes(HtmlTextWriter writer, TreeNodeCollection nodes)
		{
			if (nodes.Count == 0)
				return;
			writer.Write("<ul>");
			foreach (TreeNode node in nodes)
				node.Render(writer);
			writer.Write("</ul>");
		}
	}

	[ParseChildren(false)]
	public class Toolbar : WebControl
	{
		protected override void Render(HtmlTextWriter writer)
		{
			RenderChildren(writer);
		}
	}
}

// Stand-in for the content management server's publishing API (Microsoft.ContentManagement.Publishing):
// an in-memory tree loaded from the XML content file named by the appSetting CmsContentFile.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Xml;
using Microsoft.ContentManagement.Publishing.Events;
using Microsoft.ContentManagement.Publishing.Extensions.Placeholders;

namespace Microsoft.ContentManagement.Publishing
{
	/// <summary>
	/// Only four states exist here, while the real enum has more, such as Published and Expired, so
	/// State never reports those.
	/// </summary>
	public enum PostingState
	{
		New,
		Saved,
		Submitted,
		Approved
	}

	/// <summary>
	/// The repository of one request: the content file, loaded afresh, and the items wrapped around
	/// its elements (one object per element, so items compare by reference).
	/// </summary>
	public class CmsContext
	{
		private readonly XmlDocument document = new XmlDocument();
		private readonly Dictionary<XmlElement, HierarchyItem> items = new Dictionary<XmlElement, HierarchyItem>();
		private readonly NameValueCollection propagated = new NameValueCollection();
		private readonly Searches searches;

		public CmsContext()
		{
			document.Load(ContentFile);
			searches = new Searches(this);
		}

		private static string contentFile;

		/// <summary>The appSetting CmsContentFile, relative to the application root; read once.</summary>
		public static string ContentFile
		{
			get
			{
				if (contentFile == null)
				{
					string file = ConfigurationManager.AppSettings["CmsContentFile"];
					contentFile = Path.GetFullPath(Path.Combine(HostingEnvironment.ApplicationPhysicalPath ?? AppDomain.CurrentDomain.BaseDirectory, file));
				}
				return contentFile;
			}
		}

		public Searches Searches
		{
			get { return searches; }
		}

		public Channel RootChannel
		{
			get { return (Channel)Wrap((XmlElement)document.DocumentElement.SelectSingleNode("channel")); }
		}

		/// <summary>
		/// Writes the whole in-memory document back to the content file, where the real method
		/// commits the context's pending changes to the repository.
		/// </summary>
		public void CommitAll()
		{
			document.Save(ContentFile);
		}

		public void PropagateParameter(string name, string value)
		{
			propagated[name] = value;
		}

		internal string AddPropagated(string url)
		{
			foreach (string name in propagated)
				url += "&" + HttpUtility.UrlEncode(name) + "=" + HttpUtility.UrlEncode(propagated[name]);
			return url;
		}

		internal XmlDocument Document
		{
			get { return document; }
		}

		internal HierarchyItem Wrap(XmlElement element)
		{
			if (element == null)
				return null;
			HierarchyItem item;
			if (!items.TryGetValue(element, out item))
			{
				if (element.Name == "channel")
					item = new Channel();
				else if (element.Name == "posting")
					item = new Posting();
				else if (element.Name == "template")
					item = new Template();
				else
					return null;
				item.Context = this;
				item.Node = element;
				items[element] = item;
			}
			return item;
		}
	}

	public class CmsAspContext : CmsContext
	{
		/// <summary>The posting named by the query parameter posting, or null.</summary>
		public Posting Posting
		{
			// Here only the query parameter posting names the current posting, while the real
			// context resolves it from the requested URL.
			get { return Searches.GetByPath(HttpContext.Current.Request.QueryString["posting"]) as Posting; }
		}

		/// <summary>The posting's channel, else the channel named by the query parameter channel, else the root.</summary>
		public Channel Channel
		{
			get
			{
				Posting posting = Posting;
				if (posting != null)
					return posting.Parent;
				return Searches.GetByPath(HttpContext.Current.Request.QueryString["channel"]) as Channel ?? RootChannel;
			}
		}
	}

	public class CmsHttpContext : CmsAspContext
	{
		/// <summary>One context per request.</summary>
		public static CmsHttpContext Current
		{
			get
			{
				HttpContext http = HttpContext.Current;
				CmsHttpContext context = http.Items[typeof(CmsHttpContext)] as CmsHttpContext;
				if (context == null)
				{
					context = new CmsHttpContext();
					http.Items[typeof(CmsHttpContext)] = context;
				}
				return context;
			}
		}
	}

	public class Searches
	{
		private readonly CmsContext context;

		internal Searches(CmsContext context)
		{
			this.context = context;
		}

		/// <summary>Finds a channel, posting or template by its path, with or without the outer slashes.</summary>
		public HierarchyItem GetByPath(string path)
		{
			if (path == null)
				return null;
			foreach (XmlElement element in context.Document.SelectNodes("//channel|//posting|//template"))
			{
				HierarchyItem item = context.Wrap(element);
				if (string.Equals(item.Path.Trim('/'), path.Trim('/'), StringComparison.OrdinalIgnoreCase))
					return item;
			}
			return null;
		}

		/// <summary>Finds a channel or posting by its Url; a string without a query is taken as a path.</summary>
		public ChannelItem GetByUrl(string url)
		{
			int query = url.IndexOf('?');
			if (query < 0)
				return GetByPath(url) as ChannelItem;
			NameValueCollection parameters = HttpUtility.ParseQueryString(url.Substring(query + 1));
			return GetByPath(parameters["posting"] ?? parameters["channel"]) as ChannelItem;
		}
	}

	public abstract class HierarchyItem
	{
		internal CmsContext Context;
		internal XmlElement Node;

		public string Name
		{
			get { return Node.GetAttribute("name"); }
		}

		public string DisplayName
		{
			get { return Node.HasAttribute("displayName") ? Node.GetAttribute("displayName") : Name; }
			set { Node.SetAttribute("displayName", value); }
		}

		public string Description
		{
			get { return Node.GetAttribute("description"); }
			set { Node.SetAttribute("description", value); }
		}

		public string Guid
		{
			get { return Node.GetAttribute("guid"); }
		}

		public abstract string Path { get; }
	}

	public class Template : HierarchyItem
	{
		public override string Path
		{
			get { return Node.GetAttribute("path"); }
		}
	}

	public abstract class ChannelItem : HierarchyItem
	{
		public Channel Parent
		{
			get { return Context.Wrap(Node.ParentNode as XmlElement) as Channel; }
		}

		public DateTime StartDate
		{
			get { return Node.HasAttribute("startDate") ? DateTime.Parse(Node.GetAttribute("startDate"), CultureInfo.InvariantCulture) : DateTime.MinValue; }
		}

		public abstract string Url { get; }

		/// <summary>Values from this item, definitions from its template.</summary>
		public CustomPropertyCollection CustomProperties
		{
			get
			{
				CustomPropertyCollection properties = new CustomPropertyCollection();
				Posting posting = this as Posting;
				if (posting != null && posting.Template != null)
					foreach (XmlElement definition in posting.Template.Node.SelectNodes("customProperty"))
						properties.Add(new CustomProperty(Node, definition));
				return properties;
			}
		}

		public bool IsDescendantOf(Channel channel)
		{
			for (Channel parent = Parent; parent != null; parent = parent.Parent)
				if (parent == channel)
					return true;
			return false;
		}
	}

	public class Channel : ChannelItem
	{
		public override string Path
		{
			get { return (Parent == null ? "/" : Parent.Path) + Name + "/"; }
		}

		/// <summary>The rendering script of this channel or of its nearest ancestor that has one.</summary>
		public override string Url
		{
			get
			{
				Channel scripted = this;
				while (scripted.Parent != null && !scripted.Node.HasAttribute("script"))
					scripted = scripted.Parent;
				return Context.AddPropagated(scripted.Node.GetAttribute("script") + "?channel=" + HttpUtility.UrlEncode(Path));
			}
		}

		public ChannelCollection Channels
		{
			get { return new ChannelCollection(Children<Channel>("channel")); }
		}

		public PostingCollection Postings
		{
			get { return new PostingCollection(Children<Posting>("posting")); }
		}

		private List<T> Children<T>(string kind) where T : HierarchyItem
		{
			List<T> children = new List<T>();
			foreach (XmlElement element in Node.SelectNodes(kind))
				children.Add((T)Context.Wrap(element));
			return children;
		}

		/// <summary>
		/// A new posting here with the given template and the original's name, display name,
		/// description, placeholder content and custom property values.
		/// </summary>
		public Posting CreateConnectedPosting(Template template, Posting posting)
		{
			// Copies the original's element with its placeholders and property values, so later
			// edits to either posting never reach the other, whereas real connected postings share
			// their placeholder content.
			XmlElement copy = (XmlElement)posting.Node.CloneNode(true);
			copy.SetAttribute("template", template.Path);
			copy.SetAttribute("guid", System.Guid.NewGuid().ToString("B").ToUpper());
			copy.SetAttribute("state", PostingState.Saved.ToString());
			Node.AppendChild(copy);
			return (Posting)Context.Wrap(copy);
		}
	}

	public class Posting : ChannelItem
	{
		public override string Path
		{
			get { return Parent.Path + Name; }
		}

		public override string Url
		{
			get { return Context.AddPropagated(Template.Node.GetAttribute("file") + "?posting=" + HttpUtility.UrlEncode(Path)); }
		}

		public Template Template
		{
			get { return Context.Searches.GetByPath(Node.GetAttribute("template")) as Template; }
		}

		public PostingState State
		{
			get { return Node.HasAttribute("state") ? (PostingState)Enum.Parse(typeof(PostingState), Node.GetAttribute("state")) : PostingState.Saved; }
		}

		public PlaceholderCollection Placeholders
		{
			get { return new PlaceholderCollection(Node); }
		}

		/// <summary>
		/// Removes the element without raising any Deleting or Deleted event, unlike Submit and
		/// Approve here and unlike the real method, which raises both.
		/// </summary>
		public void Delete()
		{
			Node.ParentNode.RemoveChild(Node);
		}

		public void Submit()
		{
			ChangeState(PostingState.Submitted, "Submitting", "Submitted");
		}

		public void Approve()
		{
			ChangeState(PostingState.Approved, "Approving", "Approved");
		}

		/// <summary>Raises the -ing event, changes the state, then raises the -ed event.</summary>
		private void ChangeState(PostingState state, string changing, string changed)
		{
			Web.CmsHttpApplication.RaisePostingEvent(changing, this, new ChangingEventArgs(this, Context));
			Node.SetAttribute("state", state.ToString());
			Web.CmsHttpApplication.RaisePostingEvent(changed, this, new ChangedEventArgs(this, Context));
		}
	}

	public abstract class HierarchyItemCollection<T> : IEnumerable where T : HierarchyItem
	{
		private readonly List<T> list;

		internal HierarchyItemCollection(List<T> list)
		{
			this.list = list;
		}

		public int Count
		{
			get { return list.Count; }
		}

		public T this[int index]
		{
			get { return list[index]; }
		}

		/// <summary>The item of that name, or null.</summary>
		public T this[string name]
		{
			get { return list.Find(delegate(T item) { return item.Name == name; }); }
		}

		public IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}

	public class ChannelCollection : HierarchyItemCollection<Channel>
	{
		internal ChannelCollection(List<Channel> list) : base(list) { }
	}

	public class PostingCollection : HierarchyItemCollection<Posting>
	{
		internal PostingCollection(List<Posting> list) : base(list) { }
	}

	public class CustomProperty
	{
		private readonly XmlElement owner;
		private readonly XmlElement definition;

		internal CustomProperty(XmlElement owner, XmlElement definition)
		{
			this.owner = owner;
			this.definition = definition;
		}

		public string Name
		{
			get { return definition.GetAttribute("name"); }
		}

		public string DefaultValue
		{
			get { return definition.GetAttribute("default"); }
		}

		public StringCollection AllowedValues
		{
			get
			{
				StringCollection values = new StringCollection();
				foreach (XmlElement allowed in definition.SelectNodes("allowed"))
					values.Add(allowed.InnerText);
				return values;
			}
		}

		/// <summary>The posting's value, else the template's default.</summary>
		public string Value
		{
			get
			{
				XmlElement value = ValueElement;
				return value == null ? DefaultValue : value.InnerText;
			}
			set
			{
				XmlElement element = ValueElement;
				if (element == null)
				{
					element = owner.OwnerDocument.CreateElement("property");
					element.SetAttribute("name", Name);
					owner.AppendChild(element);
				}
				element.InnerText = value;
			}
		}

		private XmlElement ValueElement
		{
			get
			{
				foreach (XmlElement element in owner.SelectNodes("property"))
					if (element.GetAttribute("name") == Name)
						return element;
				return null;
			}
		}
	}

	public class CustomPropertyCollection : IEnumerable
	{
		private readonly List<CustomProperty> list = new List<CustomProperty>();

		internal void Add(CustomProperty property)
		{
			list.Add(property);
		}

		/// <summary>The property of that name, or null.</summary>
		public CustomProperty this[string name]
		{
			get { return list.Find(delegate(CustomProperty p) { return p.Name == name; }); }
		}

		public IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}

	public abstract class Placeholder
	{
		internal XmlElement Node;
	}

	public class PlaceholderCollection
	{
		private readonly XmlElement owner;

		internal PlaceholderCollection(XmlElement owner)
		{
			this.owner = owner;
		}

		/// <summary>The placeholder of that name, typed by its content, or null.</summary>
		public Placeholder this[string name]
		{
			get
			{
				foreach (XmlElement element in owner.SelectNodes("placeholder"))
				{
					if (element.GetAttribute("name") != name)
						continue;
					Placeholder placeholder;
					if (element.GetAttribute("type") == "Xml")
						placeholder = new XmlPlaceholder();
					else if (element.GetAttribute("type") == "Attachment")
						placeholder = new AttachmentPlaceholder();
					else
						placeholder = new HtmlPlaceholder();
					placeholder.Node = element;
					return placeholder;
				}
				return null;
			}
		}
	}
}

namespace Microsoft.ContentManagement.Publishing.Extensions.Placeholders
{
	public class HtmlPlaceholder : Placeholder
	{
		public string Html
		{
			get { return Node.InnerText; }
			set { Node.InnerText = value; }
		}

		/// <summary>The Html without its tags.</summary>
		public string Text
		{
			get { return Regex.Replace(Html, "<[^>]*>", ""); }
		}
	}

	public class XmlPlaceholder : Placeholder
	{
		public string XmlAsString
		{
			get { return Node.InnerText; }
			set { Node.InnerText = value; }
		}
	}

	public class AttachmentPlaceholder : Placeholder
	{
		public string Url
		{
			get { return Node.GetAttribute("url"); }
		}

		public string AttachmentText
		{
			get { return Node.GetAttribute("text"); }
		}
	}

	/// <summary>
	/// Both definition classes have no members here, unlike the real ones, which carry a
	/// placeholder definition's settings.
	/// </summary>
	public class XmlPlaceholderDefinition
	{
	}

	public class AttachmentPlaceholderDefinition
	{
	}
}

namespace Microsoft.ContentManagement.Publishing.Events
{
	public class ChangingEventArgs : EventArgs
	{
		public ChangingEventArgs(object target, CmsContext context)
		{
			Target = target;
			Context = context;
		}

		public object Target { get; private set; }

		public CmsContext Context { get; private set; }
	}

	public class ChangedEventArgs : ChangingEventArgs
	{
		public ChangedEventArgs(object target, CmsContext context) : base(target, context) { }
	}

	/// <summary>
	/// These event argument classes carry nothing here, while the real ones carry details of the
	/// change, such as the target item.
	/// </summary>
	public class CreatedEventArgs : EventArgs { }

	public class CreatingEventArgs : EventArgs { }

	public class PropertyChangedEventArgs : EventArgs { }

	public class PropertyChangingEventArgs : EventArgs { }

	public class MovedEventArgs : EventArgs { }

	public class MovingEventArgs : EventArgs { }
}

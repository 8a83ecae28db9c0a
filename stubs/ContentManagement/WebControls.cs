// Stand-in for the content management server's web controls (Microsoft.ContentManagement.WebControls)
// and the SharePoint connector's document placeholder control.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.Publishing.Extensions.Placeholders;

namespace Microsoft.ContentManagement.WebControls
{
	/// <summary>
	/// Only four modes exist here, while the real enum also has preview modes such as
	/// AuthoringPreview.
	/// </summary>
	public enum WebAuthorContextMode
	{
		PresentationPublished,
		PresentationUnpublished,
		AuthoringNew,
		AuthoringReedit
	}

	public delegate void WebAuthorPostingEventHandler(object sender, WebAuthorPostingEventArgs e);

	public class WebAuthorPostingEventArgs : EventArgs
	{
		public Posting Posting { get; internal set; }
	}

	/// <summary>The authoring state of one request: its mode, from the query parameter mode.</summary>
	public class WebAuthorContext
	{
		public static WebAuthorContext Current
		{
			get
			{
				HttpContext http = HttpContext.Current;
				WebAuthorContext context = http.Items[typeof(WebAuthorContext)] as WebAuthorContext;
				if (context == null)
				{
					context = new WebAuthorContext();
					// Here the mode is read only from the query parameter mode and stays
					// PresentationPublished when that parameter is absent, while the real context
					// works the mode out from the server's own URL parameters.
					string mode = http.Request.QueryString["mode"];
					if (mode != null)
						context.Mode = (WebAuthorContextMode)Enum.Parse(typeof(WebAuthorContextMode), mode, true);
					http.Items[typeof(WebAuthorContext)] = context;
				}
				return context;
			}
		}

		public WebAuthorContextMode Mode { get; private set; }

		internal bool IsAuthoring
		{
			get { return Mode == WebAuthorContextMode.AuthoringNew || Mode == WebAuthorContextMode.AuthoringReedit; }
		}

		public event WebAuthorPostingEventHandler SavePostingEvent;

		internal void RaiseSavePostingEvent()
		{
			WebAuthorPostingEventArgs e = new WebAuthorPostingEventArgs();
			e.Posting = CmsHttpContext.Current.Posting;
			if (SavePostingEvent != null)
				SavePostingEvent(this, e);
		}
	}

	public class PlaceholderControlEventArgs : EventArgs { }

	public class PlaceholderControlSaveEventArgs : EventArgs { }

	public class PlaceholderControlCancelEventArgs : EventArgs { }

	/// <summary>Holds controls and renders them only in its mode.</summary>
	public class BaseModeContainer : Control
	{
		/// <summary>The mode it shows in, as set in markup.</summary>
		public string Mode { get; set; }

		protected virtual bool ShowsContent
		{
			get { return true; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (ShowsContent)
				RenderChildren(writer);
		}

		internal bool InMode(WebAuthorContextMode fallback)
		{
			return WebAuthorContext.Current.Mode.ToString() == (Mode ?? fallback.ToString());
		}
	}

	public class PresentationModeContainer : BaseModeContainer
	{
		protected override bool ShowsContent
		{
			get { return InMode(WebAuthorContextMode.PresentationUnpublished); }
		}
	}

	public class AuthoringModeContainer : BaseModeContainer
	{
		protected override bool ShowsContent
		{
			get { return Mode == null ? WebAuthorContext.Current.IsAuthoring : InMode(WebAuthorContextMode.AuthoringReedit); }
		}
	}

	public class ErrorModeContainer : BaseModeContainer
	{
		protected override bool ShowsContent
		{
			// Never shows its content here, while the real container shows it when the console has
			// an error to report.
			get { return false; }
		}
	}

	/// <summary>
	/// A control bound to the current posting's placeholder named PlaceholderToBind. Its children
	/// are made in OnInit, so posted values load into them; their content is loaded in OnLoad and
	/// saved when the console raises the save event.
	/// </summary>
	public abstract class BasePlaceholderControl : Control, INamingContainer
	{
		public string PlaceholderToBind { get; set; }

		public Placeholder BoundPlaceholder
		{
			get
			{
				Posting posting = CmsHttpContext.Current.Posting;
				return posting == null ? null : posting.Placeholders[PlaceholderToBind];
			}
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			EnsureChildControls();
			WebAuthorContext.Current.SavePostingEvent += delegate { SavePlaceholderContent(new PlaceholderControlSaveEventArgs()); };
		}

		protected override void CreateChildControls()
		{
			BaseModeContainer container = new BaseModeContainer();
			Controls.Add(container);
			if (WebAuthorContext.Current.IsAuthoring)
				CreateAuthoringChildControls(container);
			else
				CreatePresentationChildControls(container);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			WebAuthorContextMode mode = WebAuthorContext.Current.Mode;
			if (!WebAuthorContext.Current.IsAuthoring)
				LoadPlaceholderContentForPresentation(new PlaceholderControlEventArgs());
			else if (!Page.IsPostBack && mode == WebAuthorContextMode.AuthoringNew)
				OnPopulatingDefaultContent(new PlaceholderControlCancelEventArgs());
			else if (!Page.IsPostBack)
				LoadPlaceholderContentForAuthoring(new PlaceholderControlEventArgs());
		}

		protected abstract void CreateAuthoringChildControls(BaseModeContainer authoringContainer);

		protected abstract void CreatePresentationChildControls(BaseModeContainer presentationContainer);

		protected abstract void LoadPlaceholderContentForAuthoring(PlaceholderControlEventArgs e);

		protected abstract void LoadPlaceholderContentForPresentation(PlaceholderControlEventArgs e);

		protected abstract void SavePlaceholderContent(PlaceholderControlSaveEventArgs e);

		protected virtual void OnPopulatingDefaultContent(PlaceholderControlCancelEventArgs e)
		{
		}
	}

	/// <summary>Shows the bound HTML placeholder's Html; an editable text area in authoring modes.</summary>
	public class HtmlPlaceholderControl : BasePlaceholderControl
	{
		private Literal presentation;
		private TextBox authoring;

		protected override void CreateAuthoringChildControls(BaseModeContainer authoringContainer)
		{
			// A plain multi-line text box stands in for the real control's HTML editor.
			authoring = new TextBox();
			authoring.ID = "Html";
			authoring.TextMode = TextBoxMode.MultiLine;
			authoringContainer.Controls.Add(authoring);
		}

		protected override void CreatePresentationChildControls(BaseModeContainer presentationContainer)
		{
			presentation = new Literal();
			presentationContainer.Controls.Add(presentation);
		}

		protected override void LoadPlaceholderContentForAuthoring(PlaceholderControlEventArgs e)
		{
			HtmlPlaceholder placeholder = BoundPlaceholder as HtmlPlaceholder;
			if (placeholder != null)
				authoring.Text = placeholder.Html;
		}

		protected override void LoadPlaceholderContentForPresentation(PlaceholderControlEventArgs e)
		{
			HtmlPlaceholder placeholder = BoundPlaceholder as HtmlPlaceholder;
			if (placeholder != null)
				presentation.Text = placeholder.Html;
		}

		protected override void SavePlaceholderContent(PlaceholderControlSaveEventArgs e)
		{
			HtmlPlaceholder placeholder = BoundPlaceholder as HtmlPlaceholder;
			if (placeholder != null)
				placeholder.Html = authoring.Text;
		}
	}

	/// <summary>
	/// Behaves exactly as the HTML control here and shows the placeholder's Html as text, whereas
	/// the real control binds an image placeholder and renders an image.
	/// </summary>
	public class SingleImagePlaceholderControl : HtmlPlaceholderControl
	{
	}

	/// <summary>Shows the bound attachment as a link; its URL as text in authoring modes.</summary>
	public class SingleAttachmentPlaceholderControl : BasePlaceholderControl
	{
		private HyperLink presentation;
		private Label authoring;

		protected override void CreateAuthoringChildControls(BaseModeContainer authoringContainer)
		{
			authoring = new Label();
			authoringContainer.Controls.Add(authoring);
		}

		protected override void CreatePresentationChildControls(BaseModeContainer presentationContainer)
		{
			presentation = new HyperLink();
			presentationContainer.Controls.Add(presentation);
		}

		protected override void LoadPlaceholderContentForAuthoring(PlaceholderControlEventArgs e)
		{
			AttachmentPlaceholder placeholder = BoundPlaceholder as AttachmentPlaceholder;
			if (placeholder != null)
				authoring.Text = HttpUtility.HtmlEncode(placeholder.Url);
		}

		protected override void LoadPlaceholderContentForPresentation(PlaceholderControlEventArgs e)
		{
			AttachmentPlaceholder placeholder = BoundPlaceholder as AttachmentPlaceholder;
			if (placeholder != null)
			{
				presentation.NavigateUrl = placeholder.Url;
				presentation.Text = HttpUtility.HtmlEncode(placeholder.AttachmentText);
			}
		}

		/// <summary>
		/// Saving does nothing here, so the attachment can't be changed through this control,
		/// unlike the real one.
		/// </summary>
		protected override void SavePlaceholderContent(PlaceholderControlSaveEventArgs e)
		{
		}
	}

	public class RobotMetaTag : Control
	{
		protected override void Render(HtmlTextWriter writer)
		{
			// Always writes FOLLOW,INDEX, while the real tag takes both values from the current
			// posting's robot settings.
			writer.Write("<meta name=\"ROBOTS\" content=\"FOLLOW,INDEX\">");
		}
	}
}

namespace Microsoft.ContentManagement.WebControls.Design
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class SupportedPlaceholderDefinitionTypeAttribute : Attribute
	{
		public SupportedPlaceholderDefinitionTypeAttribute(Type type) { }
	}
}

namespace Microsoft.ContentManagement.SharePoint.WebControls
{
	public class SharePointDocumentPlaceholderControl : Microsoft.ContentManagement.WebControls.HtmlPlaceholderControl
	{
	}
}

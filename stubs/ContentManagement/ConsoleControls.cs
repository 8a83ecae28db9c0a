// Stand-in for the content management server's web author console controls
// (Microsoft.ContentManagement.WebControls.ConsoleControls): each action is a link named after its class.
using System;
using System.Web;
using System.Web.UI;
using Microsoft.ContentManagement.Publishing;

namespace Microsoft.ContentManagement.WebControls.ConsoleControls
{
	/// <summary>
	/// Renders only its child controls here, unlike the real console, which draws the web author
	/// console around its actions.
	/// </summary>
	public class Console : Control
	{
	}

	public class ErrorConsole : Control
	{
	}

	/// <summary>Shows its class name, as a link when it has somewhere to go.</summary>
	public abstract class BaseAction : Control
	{
		protected virtual string NavigateUrl
		{
			get { return null; }
		}

		/// <summary>
		/// Each action that has no override here does nothing but print its class name, as a span
		/// or a link, whereas the real actions, such as DeleteAction, DeclineAction and CopyAction,
		/// carry out their operations.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			if (NavigateUrl == null)
				writer.Write("<span>" + GetType().Name + "</span> ");
			else
				writer.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(NavigateUrl) + "\">" + GetType().Name + "</a> ");
		}

		/// <summary>The current page for the current item, in the given mode.</summary>
		protected static string CurrentItemUrl(WebAuthorContextMode mode)
		{
			CmsHttpContext cms = CmsHttpContext.Current;
			Posting posting = cms.Posting;
			string url = HttpContext.Current.Request.FilePath + (posting != null ? "?posting=" + HttpUtility.UrlEncode(posting.Path) : "?channel=" + HttpUtility.UrlEncode(cms.Channel.Path));
			return url + "&mode=" + mode;
		}
	}

	public abstract class NewWindowAction : BaseAction
	{
		private string urlNewWindow;

		public string UrlNewWindow
		{
			get { return urlNewWindow ?? CurrentItemUrl(WebAuthorContext.Current.Mode); }
			set { urlNewWindow = value; }
		}

		protected override string NavigateUrl
		{
			get { return UrlNewWindow; }
		}
	}

	public abstract class ModeSwitchAction : BaseAction
	{
		private readonly WebAuthorContextMode mode;

		protected ModeSwitchAction(WebAuthorContextMode mode)
		{
			this.mode = mode;
		}

		protected override string NavigateUrl
		{
			get { return CmsHttpContext.Current.AddPropagated(CurrentItemUrl(mode)); }
		}
	}

	/// <summary>A link that posts back and then acts on the current posting.</summary>
	public abstract class PostbackAction : BaseAction, IPostBackEventHandler
	{
		protected override string NavigateUrl
		{
			get { return Page.ClientScript.GetPostBackClientHyperlink(this, ""); }
		}

		public void RaisePostBackEvent(string eventArgument)
		{
			Perform(CmsHttpContext.Current.Posting);
			CmsHttpContext.Current.CommitAll();
			AfterCommit();
		}

		protected abstract void Perform(Posting posting);

		protected virtual void AfterCommit()
		{
		}
	}

	public abstract class SaveAction : PostbackAction
	{
		protected override void Perform(Posting posting)
		{
			WebAuthorContext.Current.RaiseSavePostingEvent();
		}
	}

	public class AuthoringReeditSaveAction : SaveAction { }

	public class AuthoringSaveNewAction : SaveAction { }

	public class AuthoringReeditSaveAndExitAction : SaveAction
	{
		private string urlPostbackForExit;

		public string UrlPostbackForExit
		{
			get { return urlPostbackForExit ?? CurrentItemUrl(WebAuthorContextMode.PresentationUnpublished); }
			set { urlPostbackForExit = value; }
		}

		protected override void AfterCommit()
		{
			HttpContext.Current.Response.Redirect(UrlPostbackForExit);
		}
	}

	public class SubmitAction : PostbackAction
	{
		protected override void Perform(Posting posting)
		{
			posting.Submit();
		}
	}

	public class ApproveAction : PostbackAction
	{
		protected override void Perform(Posting posting)
		{
			posting.Approve();
		}
	}

	public class SwitchToAuthoringReeditAction : ModeSwitchAction
	{
		public SwitchToAuthoringReeditAction() : base(WebAuthorContextMode.AuthoringReedit) { }
	}

	public class AuthoringExitAction : ModeSwitchAction
	{
		public AuthoringExitAction() : base(WebAuthorContextMode.PresentationUnpublished) { }
	}

	public class AuthoringPreviewAction : ModeSwitchAction
	{
		public AuthoringPreviewAction() : base(WebAuthorContextMode.PresentationUnpublished) { }
	}

	public class CreateNewPageAction : NewWindowAction { }

	public class CreateConnectedPageAction : NewWindowAction { }

	public class ViewLatestAfterOverlapSaveAction : NewWindowAction { }

	public class GoToConnectedAction : NewWindowAction { }

	public class CopyAction : NewWindowAction { }

	public class MoveAction : NewWindowAction { }

	public class ProductionManagerAction : BaseAction { }

	public class ApprovalAssistantAction : BaseAction { }

	public class ResourceManagerAction : BaseAction { }

	public class PresentationPreviewAction : BaseAction { }

	public class DeleteAction : BaseAction { }

	public class DeclineAction : BaseAction { }

	public class PagePropertiesAction : BaseAction { }

	public class RevisionHistoryAction : BaseAction { }

	public class ViewRevisionByDateAction : BaseAction { }

	public class ChannelPropertiesAction : BaseAction { }

	public class BackToAuthoringAction : BaseAction { }

	public class ExitErrorAction : BaseAction { }

	public class SaveRegardlessOverlapAction : BaseAction { }

	public class ReattemptSaveAction : BaseAction { }

	public class ReattemptSubmitAction : BaseAction { }

	public class ReattemptApproveAction : BaseAction { }

	public class ReattemptDeclineAction : BaseAction { }

	public class ReattemptDeleteAction : BaseAction { }

	public class PostingVersionInfo : BaseAction { }

	public class PostingLockingInfo : BaseAction { }

	/// <summary>Shows the current posting's state.</summary>
	public class PostingStatus : Control
	{
		protected override void Render(HtmlTextWriter writer)
		{
			Posting posting = CmsHttpContext.Current.Posting;
			if (posting != null)
				writer.Write("<span>" + posting.State + "</span> ");
		}
	}
}

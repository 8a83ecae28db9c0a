/*
 * Carries the CATID query-string value through the CMS authoring console so that the pages and
 * dialogs it opens keep it. Page_Init runs first and registers the incoming value with
 * CmsHttpContext. Page_Load then reads the value from the query string again and appends it to the
 * exit or new-window URL of seven action controls. Both handlers stay silent about CATID when the
 * parameter is absent or empty. The two private helpers form one chain: addCatIDToUrlReference
 * decides whether to add the value and encodes it, and appendQueryString picks the separator.
 */
using System;
using System.Web;
using System.Web.UI;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.WebControls.ConsoleControls;

namespace CmsSharePointConnector.Console
{
	/// <summary>
	/// Abstract, so instances come only from a derived class. The protected fields are there so
	/// that controls with matching IDs in the derived markup are bound to them; most are only
	/// declared and never touched here.
	/// </summary>
	public abstract class CmsSpsConsole : UserControl
	{
		/// <summary>
		/// Used as the query-string key, as the parameter name given to PropagateParameter, and
		/// repeated as the literal "CATID=" in addCatIDToUrlReference, so a rename must change all
		/// three places.
		/// </summary>
		private const string catIDQParam = "CATID";

		/// <summary>
		/// Of these fields, this class's code only reads and writes the seven action controls named
		/// in Page_Load. The rest exist for binding and layout.
		/// </summary>
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.PostingStatus PostingStatus1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.PostingVersionInfo PostingVersionInfo1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.PostingLockingInfo PostingLockingInfo1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ProductionManagerAction ProductionManagerAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ApprovalAssistantAction ApprovalAssistantAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ResourceManagerAction ResourceManagerAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.PresentationPreviewAction PresentationPreviewAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.GoToConnectedAction GoToConnectedAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.CreateNewPageAction CreateNewPageAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.CreateConnectedPageAction CreateConnectedPageAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.SwitchToAuthoringReeditAction SwitchToAuthoringReeditAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.DeleteAction DeleteAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.CopyAction CopyAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.MoveAction MoveAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.SubmitAction SubmitAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ApproveAction ApproveAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.DeclineAction DeclineAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.PagePropertiesAction PagePropertiesAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.RevisionHistoryAction RevisionHistoryAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ViewRevisionByDateAction ViewRevisionByDateAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ChannelPropertiesAction ChannelPropertiesAction1;
		protected Microsoft.ContentManagement.WebControls.PresentationModeContainer PresentationUnpublishedModeContainer1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.AuthoringPreviewAction AuthoringPreviewAction1;
		protected Microsoft.ContentManagement.WebControls.AuthoringModeContainer AuthoringModeContainer1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.AuthoringSaveNewAction AuthoringSaveNewAction1;
		protected Microsoft.ContentManagement.WebControls.AuthoringModeContainer AuthoringNewModeContainer1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.AuthoringReeditSaveAction AuthoringReeditSaveAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.AuthoringReeditSaveAndExitAction AuthoringReeditSaveAndExitAction1;
		protected Microsoft.ContentManagement.WebControls.AuthoringModeContainer AuthoringReeditModeContainer1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.AuthoringExitAction AuthoringExitAction1;
		protected Microsoft.ContentManagement.WebControls.AuthoringModeContainer AuthoringModeContainer2;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.Console Console1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.AuthoringSaveNewAction AuthoringSaveNewAction2;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.BackToAuthoringAction BackToAuthoringAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ExitErrorAction ExitErrorActionAfterFailedCreate1;
		protected Microsoft.ContentManagement.WebControls.ErrorModeContainer ErrorModeContainerFailedCreate1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.SaveRegardlessOverlapAction SaveRegardlessOverlapAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.BackToAuthoringAction BackToAuthoringActionAfterOverlappedSave1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ViewLatestAfterOverlapSaveAction ViewLatestAfterOverlapSaveAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ExitErrorAction ExitErrorActionAfterOverlappedSave1;
		protected Microsoft.ContentManagement.WebControls.ErrorModeContainer ErrorModeContainerOverlappedSave1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ReattemptSaveAction ReattemptSaveAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.BackToAuthoringAction BackToAuthoringActionAfterFailedSave1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ExitErrorAction ExitErrorActionAfterFailedSave1;
		protected Microsoft.ContentManagement.WebControls.ErrorModeContainer ErrorModeContainerFailedSave1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ReattemptSubmitAction ReattemptSubmitAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ExitErrorAction ExitErrorActionAfterFailedSubmit1;
		protected Microsoft.ContentManagement.WebControls.ErrorModeContainer ErrorModeContainerFailedSubmit1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ReattemptApproveAction ReattemptApproveAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ExitErrorAction ExitErrorActionAfterFailedApprove1;
		protected Microsoft.ContentManagement.WebControls.ErrorModeContainer ErrorModeContainerFailedApprove1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ReattemptDeclineAction ReattemptDeclineAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ExitErrorAction ExitErrorActionAfterFailedDecline1;
		protected Microsoft.ContentManagement.WebControls.ErrorModeContainer ErrorModeContainerFailedDecline1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ReattemptDeleteAction ReattemptDeleteAction1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ExitErrorAction ExitErrorActionAfterFailedDelete1;
		protected Microsoft.ContentManagement.WebControls.ErrorModeContainer ErrorModeContainerFailedDelete1;
		protected Microsoft.ContentManagement.WebControls.ConsoleControls.ErrorConsole ErrorConsole1;

		/// <summary>
		/// Runs on the Init event, which InitializeComponent subscribes before base.OnInit raises
		/// it. It registers CATID only when the request carries a non-empty value. For example,
		/// "?CATID=42" leads to PropagateParameter("CATID", "42"), while a missing parameter or
		/// "?CATID=" registers nothing.
		/// </summary>
		private void Page_Init(object sender, EventArgs e)
		{
			HttpContext.Current.Trace.Write ( "Page_Init handler" );

			//Propagate CatId value so that it is included in all links on this page
			string catIDFromQueryString = HttpContext.Current.Request.QueryString[catIDQParam];
			// A null check alone would let "?CATID=" through, so the length test keeps an empty
			// value from being propagated.
			if (catIDFromQueryString != null && catIDFromQueryString.Length > 0) 
			{
				CmsHttpContext.Current.PropagateParameter ( catIDQParam, catIDFromQueryString );
				HttpContext.Current.Trace.Write ( "Propagating CATID =" + catIDFromQueryString );
			}
		}

		/// <summary>
		/// Reads CATID straight from the query string rather than from the propagated parameter, so
		/// it is null when absent. When catID is null or empty, each property is assigned its own
		/// unchanged value, and the trace messages then read "Adding CATID= to ...". Each trace
		/// call is written before its assignment, and the seven updates are independent of each
		/// other.
		/// </summary>
		private void Page_Load(object sender, EventArgs e)
		{
			HttpContext.Current.Trace.Write ( "Page_Load handler" );

			string catID = HttpContext.Current.Request.QueryString[catIDQParam];

			HttpContext.Current.Trace.Write (
				"Adding CATID=" + catID + " to " + AuthoringReeditSaveAndExitAction1.GetType().Name );
			// This action takes the value on UrlPostbackForExit. The other six actions take it on
			// UrlNewWindow.
			AuthoringReeditSaveAndExitAction1.UrlPostbackForExit =
				addCatIDToUrlReference ( AuthoringReeditSaveAndExitAction1.UrlPostbackForExit, catID );

			HttpContext.Current.Trace.Write (
				"Adding CATID=" + catID + " to " + CreateNewPageAction1.GetType().Name );
			CreateNewPageAction1.UrlNewWindow = addCatIDToUrlReference ( CreateNewPageAction1.UrlNewWindow, catID );

			HttpContext.Current.Trace.Write (
				"Adding CATID=" + catID + " to " + CreateConnectedPageAction1.GetType().Name );
			CreateConnectedPageAction1.UrlNewWindow =
				addCatIDToUrlReference ( CreateConnectedPageAction1.UrlNewWindow, catID );

			HttpContext.Current.Trace.Write (
				"Adding CATID=" + catID + " to " + ViewLatestAfterOverlapSaveAction1.GetType().Name );
			ViewLatestAfterOverlapSaveAction1.UrlNewWindow =
				addCatIDToUrlReference ( ViewLatestAfterOverlapSaveAction1.UrlNewWindow, catID );

			HttpContext.Current.Trace.Write (
				"Adding CATID=" + catID + " to " + GoToConnectedAction1.GetType().Name );
			GoToConnectedAction1.UrlNewWindow = addCatIDToUrlReference ( GoToConnectedAction1.UrlNewWindow, catID );

			HttpContext.Current.Trace.Write (
				"Adding CATID=" + catID + " to " + CopyAction1.GetType().Name );
			CopyAction1.UrlNewWindow = addCatIDToUrlReference ( CopyAction1.UrlNewWindow, catID );

			HttpContext.Current.Trace.Write ( "Adding CATID=" + catID + " to " + MoveAction1.GetType().Name );
			MoveAction1.UrlNewWindow = addCatIDToUrlReference ( MoveAction1.UrlNewWindow, catID );
		}

		/// <summary>
		/// Returns urlToModify untouched for a null or empty catIDToAdd; otherwise it builds
		/// "CATID=&lt;encoded value&gt;" and hands it to appendQueryString. It does not check
		/// whether the URL already contains CATID, so a URL that already has one gains a second.
		/// For example, "/p.aspx" with "a b" becomes "/p.aspx?CATID=a+b", because UrlEncode turns
		/// the space into "+".
		/// </summary>
		private string addCatIDToUrlReference ( string urlToModify, string catIDToAdd )
		{
			if (catIDToAdd == null || catIDToAdd.Length == 0)
				return urlToModify;
			// Encoding keeps characters such as "&", "=" or "#" inside the value from splitting or
			// ending the query string.
			return appendQueryString ( urlToModify, "CATID=" + HttpUtility.UrlEncode ( catIDToAdd ) );
		}

		/// <summary>
		/// Joins with "&amp;" when the URL has a '?' after its first character, and with "?"
		/// otherwise. For example, "/p.aspx?NRMODE=x" plus "CATID=7" gives
		/// "/p.aspx?NRMODE=x&amp;CATID=7", and "/p.aspx" gives "/p.aspx?CATID=7". urlToAppendTo
		/// must be non-null, since IndexOf is called on it.
		/// </summary>
		private string appendQueryString ( string urlToAppendTo, string queryStringToAdd )
		{
			// Assumes queryStringToAdd is "Name=Value" format
			if (urlToAppendTo.IndexOf ( '?' ) > 0)
			{
				return urlToAppendTo + "&" + queryStringToAdd;
			}
			else
			{
				return urlToAppendTo + "?" + queryStringToAdd;
			}
		}

		#region Web Form Designer generated code

		/// <summary>
		/// InitializeComponent must run before base.OnInit. base.OnInit raises Init, and if the
		/// handlers were attached after it, Page_Init would not run for that request.
		/// </summary>
		protected override void OnInit ( EventArgs e )
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit ( e );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Init += new System.EventHandler ( this.Page_Init );
			this.Load += new System.EventHandler ( this.Page_Load );
		}

		#endregion
	}
}

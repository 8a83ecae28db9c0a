using System;
using System.Web;
using System.Web.SessionState;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.Publishing.Events;
using Microsoft.ContentManagement.Web;
using System.Resources;
using System.Reflection;

namespace DrabeRen
{
	/// <summary>
	/// Deriving from CmsHttpApplication rather than HttpApplication is what lets the CmsPosting_*
	/// methods below be picked up as handlers for Content Management Server posting events. Each
	/// handler receives the event arguments for its own phase, so the "-ing" handlers run before
	/// the operation and the "-ed" handlers run after it.
	/// </summary>
	public class Global : CmsHttpApplication
	{
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public Global()
		{
			// This call is kept so that designer-generated setup runs whenever an application
			// instance is constructed. ASP.NET may build several instances of this class, so
			// nothing placed here should assume it runs only once.
			InitializeComponent();
		}
		#endregion Constructor

		#region Application Event Handlers
		/// <summary>
		/// Fires when the first resource in ASP.NET web application is requested. 
		/// It is raised only once during the application's lifetime.
		/// HttpApplicationState is stored on the server and is shared between all 
		/// sessions in the web application.
		/// </summary>
		private void Application_OnStart()
		{			
			// Each ResourceManager goes into HttpApplicationState under a fixed key, so every
			// session and request shares the same two instances. Pages that read
			// "DrabeRenResourceManager" or "RootHomeResourceManager" must use these exact strings,
			// and a renamed key yields null rather than an error.
			base.Application["DrabeRenResourceManager"] = 
				new ResourceManager("DrabeRen.DrabeRenResource", Assembly.GetExecutingAssembly());
			// The base names must match the embedded resource names in this assembly. A wrong name
			// is not detected here, because ResourceManager only looks up the resources when a
			// string is first requested, and the failure shows up then.
			base.Application["RootHomeResourceManager"] = 
				new ResourceManager("DrabeRen.RootHomeResource", Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Fires for each resource requested by the user. 
		/// For example, the homepage would raise one Application_BeginRequest event; 
		/// a webpage that has two images on it would raise three 
		/// Application_BeginRequest events; one for the webpage, one for each image. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void Application_BeginRequest(Object sender, EventArgs args)
		{
		}
		#endregion Application Event Handlers

		#region ASP.NET Event Handlers

		/// <summary>
		/// This handler runs once for each new session, before any handler that reads session data.
		/// It is currently empty.
		/// </summary>
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		/// <summary>
		/// This handler runs on every request once the user's identity is established and before
		/// authorization. It is currently empty.
		/// </summary>
		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Because this handler is empty, unhandled exceptions fall through to the default ASP.NET
		/// error handling and configured error pages.
		/// </summary>
		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Session_End is raised only for in-process session state, so per-session cleanup placed
		/// here does not run when state is stored out of process.
		/// </summary>
		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
		#endregion ASP.NET Event Handlers

		#region CMS Posting Event Handlers

		/// <summary>
		/// Occurs after the Approve() method is completed. 
		/// Subscribe to these events to receive notification that content was changed.
		/// </summary>
		protected void CmsPosting_Approved(Object sender, ChangedEventArgs e)
		{
			if (TelneLix.PublishingEvents.IsApproved(sender, e))
			{
				TelneLix.PublishingEvents.SyndicateJobPostings(sender, e);
				TelneLix.PublishingEvents.CrossPostToIntranet(sender, e);
			}
		}

		/// <summary>
		/// Occurs before the Approve() method is called. 
		/// Approve() is executed on a posting object when the object state is SubmittedEditor 
		/// and the current user has an editor role. Custom code called from the event handler 
		/// for an Approving event can cancel the event. 
		/// A version of the content is saved on disk after the Approve() method is completed.
		/// </summary>
		protected void CmsPosting_Approving(Object sender, ChangingEventArgs e)
		{

		}

		/// <summary>
		/// Occurs after a method is completed on any object that represents a CMS posting. 
		/// (This is a base event, which can be extended in other CMS objects.) 
		/// This event is raised after any other events, including derived events.
		/// </summary>
		protected void CmsPosting_Changed(Object sender, ChangedEventArgs e)
		{

		}

		/// <summary>
		/// Occurs before a method is called on any object that represents a CMS posting. 
		/// (This is a base event, which can be extended in other CMS objects.) 
		/// This event is raised before any other events, including derived events. 
		/// See each method to find out when this event will be raised.
		/// </summary>
		protected void CmsPosting_Changing(Object sender, ChangingEventArgs e)
		{

		}

		/// <summary>
		/// Occurs after the Save() method or Submit() method is called on a posting 
		/// that has just been created (using CreateChild()).
		/// </summary>
		protected void CmsPosting_Created(Object sender, CreatedEventArgs e)
		{

		}

		/// <summary>
		/// Occurs before a server request has been made to Create a posting.
		/// </summary>
		protected void CmsPosting_Creating(Object sender, CreatingEventArgs e)
		{

		}

		/// <summary>
		/// Occurs after a Property object on the CustomProperties 
		/// collection for a posting has been modified. 
		/// Set the AllowOverwrite property on the Property object to change whether 
		/// the value being set will overwrite the existing value.
		/// </summary>
		public void CmsPosting_CustomPropertyChanged(Object sender, PropertyChangedEventArgs e)
		{

		}

		/// <summary>
		/// Occurs before a Property object on the CustomProperties collection 
		/// for a posting is modified.
		/// </summary>
		protected void CmsPosting_CustomPropertyChanging(Object sender, PropertyChangingEventArgs e)
		{

		}

		/// <summary>
		/// Occurs after a server request has been sent to Decline a posting. 
		/// A posting can only be declined when it is in the SubmittedEditor state.
		/// </summary>
		protected void CmsPosting_Declined(Object sender, ChangedEventArgs e)
		{

		}

		/// <summary>
		/// Occurs before a server request is made to Decline a posting. 
		/// A user can only decline a posting that is in the SubmittedEditor state 
		/// and can only do this if the user has an editor role. 
		/// You can call IsEditor on the RoleCheck object for the current context 
		/// to determine whether the current user has this role.
		/// </summary>
		protected void CmsPosting_Declining(Object sender, ChangingEventArgs e)
		{

		}

		/// <summary>
		/// Occurs after a server request is made to delete the posting.
		/// </summary>
		protected void CmsPosting_Deleted(Object sender, ChangedEventArgs e)
		{

		}

		/// <summary>
		/// Occurs before a server request is made to delete a posting.
		/// Set the Cancel property of the event arguments class to “true” 
		/// to cancel the delete event.
		/// </summary>
		protected void CmsPosting_Deleting(Object sender, ChangingEventArgs e)
		{

		}

		/// <summary>
		/// Occurs after a server request to Move a posting to a new location. 
		/// Subscribe to this event to react to the object after it has been moved. 
		/// For example, it may have been accessed in the past and the object’s access counter 
		/// can now be incremented.
		/// </summary>
		protected void CmsPosting_Moved(Object sender, MovedEventArgs e)
		{

		}

		/// <summary>
		/// Occurs before a server request to Move a posting to a new location. 
		/// Set the Cancel property of the event arguments class to “true” 
		/// to cancel the Move event.
		/// </summary>
		protected void CmsPosting_Moving(Object sender, MovingEventArgs e)
		{

		}

		/// <summary>
		/// Occurs after the value of any property on any placeholder has been changed.
		/// </summary>
		protected void CmsPosting_PlaceholderPropertyChanged(Object sender, PropertyChangedEventArgs e)
		{

		}

		/// <summary>
		/// Occurs before the value of any property on any placeholder is changed.
		/// </summary>
		protected void CmsPosting_PlaceholderPropertyChanging(Object sender, PropertyChangingEventArgs e)
		{

		}

		/// <summary>
		/// Occurs after the Save() methods are completed on any object that represents a CMS posting. 
		/// Subscribe to this event to perform additional actions after a CMS object has been updated. 
		/// For example, create a version on the file system for source code control.
		/// </summary>
		protected void CmsPosting_PropertyChanged(Object sender, PropertyChangedEventArgs e)
		{

		}

		/// <summary>
		/// Occurs before the Save() methods are called on any object that represents 
		/// a CMS posting. 
		/// Subscribe to this event to perform custom actions that interact with the server 
		/// only when an object has been updated.
		/// </summary>
		protected void CmsPosting_PropertyChanging(Object sender, PropertyChangingEventArgs e)
		{

		}

		/// <summary>
		/// Occurs after the Submit() method (in the ChannelItem class object) is completed, 
		/// thus putting the posting into a SubmittedEditor or SubmittedModerator state.
		/// </summary>
		protected void CmsPosting_Submitted(Object sender, ChangedEventArgs e)
		{

		}

		/// <summary>
		/// Occurs before the Submit() method is called. 
		/// The Submit method is only available for a posting that is in an Saved state. 
		/// Custom code called from the event handler for a Submitting event can cancel the event. 
		/// A version of the content is saved on disk after the Submit() method is completed.
		/// </summary>
		protected void CmsPosting_Submitting(Object sender, ChangingEventArgs e)
		{
			TelneLix.PublishingEvents.SyncCustomProperties(sender, e);
		}
		#endregion CMS Posting Event Handlers

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{

		}
		#endregion
	}
}

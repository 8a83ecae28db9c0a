/*
 * Serves as the site's application class, built on the CMS HTTP application base. At application
 * start it creates two resource managers for localized strings and stores them in application
 * state under fixed keys. RootHeader reads "RootHomeResourceManager" and HeadTags reads
 * "CmsSharePointConnectorResourceManager" during OnInit, cast those entries to ResourceManager and
 * call GetString in Page_Load. So start-up must finish before those controls run, and renaming a
 * key on either side leaves the control with null and makes GetString throw. The request, session,
 * error and posting event handlers all have empty bodies.
 */
using System;
using Microsoft.ContentManagement.Web;
using Microsoft.ContentManagement.Publishing;
using Microsoft.ContentManagement.Publishing.Events;
using System.Resources;
using System.Reflection;

namespace CmsSharePointConnector
{
	/// <summary>
	/// The application class of the site.
	/// </summary>
	public class Global : CmsHttpApplication
	{

		/// <summary>
		/// InitializeComponent has an empty body, so constructing the class sets up nothing beyond
		/// the base constructor.
		/// </summary>
		public Global()
		{
			InitializeComponent();
		}	

		/// <summary>
		/// Each ResourceManager looks up resources by base name in the executing assembly. Strings
		/// are only resolved later, when a control calls GetString.
		/// </summary>
		private void Application_OnStart()
		{
			// Create the resource managers for the localized strings.
			Application["CmsSharePointConnectorResourceManager"] = new ResourceManager("CmsSharePointConnector.CmsSharePointConnectorResource", Assembly.GetExecutingAssembly());
			// The key strings must match the controls' lookups exactly, because a wrong key yields
			// null from application state.
			Application["RootHomeResourceManager"] = new ResourceManager("CmsSharePointConnector.RootHomeResource", Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// The per-request, session, authentication, error and shutdown hooks below do nothing, so
		/// each request follows the base class behaviour.
		/// </summary>
		private void Application_BeginRequest(Object sender, EventArgs args)
		{
		}
				
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}	
	
		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
				
		#region "CmsPosting Event Handlers"

		/// <summary>
		/// Each "-ing" handler takes a Changing, Creating, Moving or PropertyChanging argument, and
		/// its "-ed" partner takes the matching Changed-style argument. Every body is empty.
		/// </summary>
		protected void CmsPosting_Approved(Object sender, Microsoft.ContentManagement.Publishing.Events.ChangedEventArgs e)
		{

		}

		protected void CmsPosting_Approving(Object sender, Microsoft.ContentManagement.Publishing.Events.ChangingEventArgs e)
		{

		}

		protected void CmsPosting_Changed(Object sender, Microsoft.ContentManagement.Publishing.Events.ChangedEventArgs e)
		{

		}

		protected void CmsPosting_Changing(Object sender, Microsoft.ContentManagement.Publishing.Events.ChangingEventArgs e)
		{

		}

		protected void CmsPosting_Created(Object sender, Microsoft.ContentManagement.Publishing.Events.CreatedEventArgs e)
		{

		}

		protected void CmsPosting_Creating(Object sender, Microsoft.ContentManagement.Publishing.Events.CreatingEventArgs e)
		{

		}
		
		/// <summary>
		/// Unlike the other posting handlers, this one is declared public rather than protected.
		/// </summary>
		public void CmsPosting_CustomPropertyChanged(Object sender, Microsoft.ContentManagement.Publishing.Events.PropertyChangedEventArgs e)
		{

		}

		protected void CmsPosting_CustomPropertyChanging(Object sender, Microsoft.ContentManagement.Publishing.Events.PropertyChangingEventArgs e)
		{

		}

		protected void CmsPosting_Declined(Object sender, Microsoft.ContentManagement.Publishing.Events.ChangedEventArgs e)
		{

		}

		protected void CmsPosting_Declining(Object sender, Microsoft.ContentManagement.Publishing.Events.ChangingEventArgs e)
		{

		}

		protected void CmsPosting_Deleted(Object sender, Microsoft.ContentManagement.Publishing.Events.ChangedEventArgs e)
		{

		}

		protected void CmsPosting_Deleting(Object sender, Microsoft.ContentManagement.Publishing.Events.ChangingEventArgs e)
		{

		}

		protected void CmsPosting_Moved(Object sender, Microsoft.ContentManagement.Publishing.Events.MovedEventArgs e)
		{

		}

		protected void CmsPosting_Moving(Object sender, Microsoft.ContentManagement.Publishing.Events.MovingEventArgs e)
		{

		}

		protected void CmsPosting_PlaceholderPropertyChanged(Object sender, Microsoft.ContentManagement.Publishing.Events.PropertyChangedEventArgs e)
		{
		}

		protected void CmsPosting_PlaceholderPropertyChanging(Object sender, Microsoft.ContentManagement.Publishing.Events.PropertyChangingEventArgs e)
		{

		}

		protected void CmsPosting_PropertyChanged(Object sender, Microsoft.ContentManagement.Publishing.Events.PropertyChangedEventArgs e)
		{

		}

		protected void CmsPosting_PropertyChanging(Object sender, Microsoft.ContentManagement.Publishing.Events.PropertyChangingEventArgs e)
		{

		}
		protected void CmsPosting_Submitted(Object sender, Microsoft.ContentManagement.Publishing.Events.ChangedEventArgs e)
		{

		}

		protected void CmsPosting_Submitting(Object sender, Microsoft.ContentManagement.Publishing.Events.ChangingEventArgs e)
		{

		}

		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion
	}
}

// Stand-in for the content management server's web application class and cache policy
// (Microsoft.ContentManagement.Web, Microsoft.ContentManagement.Web.Caching).
using System;
using System.IO;
using System.Reflection;
using System.Web;
using Microsoft.ContentManagement.Publishing;

namespace Microsoft.ContentManagement.Web
{
	/// <summary>
	/// The application class of a site. It raises the posting events by calling its own
	/// CmsPosting_&lt;Event&gt; method, public or not.
	/// </summary>
	public class CmsHttpApplication : HttpApplication
	{
		internal static void RaisePostingEvent(string name, object sender, EventArgs e)
		{
			HttpContext http = HttpContext.Current;
			CmsHttpApplication application = http == null ? null : http.ApplicationInstance as CmsHttpApplication;
			if (application == null)
				return;
			MethodInfo handler = application.GetType().GetMethod("CmsPosting_" + name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (handler != null)
			{
				try
				{
					handler.Invoke(application, new object[] { sender, e });
				}
				catch (TargetInvocationException ex)
				{
					throw ex.InnerException;
				}
			}
		}
	}
}

namespace Microsoft.ContentManagement.Web.Caching
{
	public class CmsHttpCachePolicy
	{
		public static CmsHttpCachePolicy Current
		{
			get { return new CmsHttpCachePolicy(); }
		}

		/// <summary>A cached page stays valid while the content file is unchanged.</summary>
		public void AddValidationCallbackAllCmsContent()
		{
			HttpContext.Current.Response.Cache.AddValidationCallback(Validate, File.GetLastWriteTimeUtc(CmsContext.ContentFile));
		}

		private static void Validate(HttpContext context, object written, ref HttpValidationStatus status)
		{
			status = File.GetLastWriteTimeUtc(CmsContext.ContentFile) == (DateTime)written ? HttpValidationStatus.Valid : HttpValidationStatus.Invalid;
		}
	}
}

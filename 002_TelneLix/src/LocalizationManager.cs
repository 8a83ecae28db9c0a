using System;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Web;
using System.IO;
using Microsoft.ContentManagement.Publishing;

namespace TelneLix
{
    public class LocalizationManager : ResourceManager
    {
        private const string LANG_COOKIE_NAME = "language";

        private string m_currentLanguage;

        /// <summary>
        /// The cookie is read, and set if missing, before the thread culture is taken from it. Each
        /// instance therefore fixes the culture for the rest of the request.
        /// </summary>
        public LocalizationManager()
            : base("TelneLix.localization.strings", Assembly.GetExecutingAssembly())
        {
            // Get current language
            m_currentLanguage = GetLanguageCookie();

            // Initialize culture for the current thread
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(m_currentLanguage);
            // GetLanguageCookie gives only a known culture name, so this does not throw.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(m_currentLanguage);
        }

        public string CurrentLanguage
        {
            get
            {
                return m_currentLanguage;
            }
        }

		/// <summary>
		/// Redirect non-localized requests for localized pages to the current language. 
		/// Use this to override the language set via cookies, in an OnInit.
		/// </summary>
        public void CheckForLocalizedPosting()
        {
            CheckForLocalizedPosting(m_currentLanguage);
        }

        public void CheckForLocalizedPosting(string chosenLanguage)
        {
            string postingPath = CmsHttpContext.Current.Posting.Path;
            // The match ignores case, but ix > 0 means a path that begins with the culture folder
            // is never redirected. The language is read as the segment after the folder, so
            // "/x/TelneLix/Cultures/fr-fr/page" yields "fr-fr".
            int ix = postingPath.ToLower().IndexOf("/TelneLix/Cultures".ToLower());
            if (ix > 0)
            {
                // Find the language portion of the path
                int start = ix + "/TelneLix/Cultures".Length + 1;
                // If no slash follows the language segment, stop is -1 and Substring throws.
                int stop = postingPath.IndexOf("/", start);
                string localeLanguage = postingPath.Substring(start, stop - start);
                if (localeLanguage.ToLower() != chosenLanguage.ToLower())
                {
                    // Swap in desired language by trimming of path beyond "Cultures"
                    string alternateLanguagePosting = postingPath.Substring(0, start) + chosenLanguage + postingPath.Substring(stop);
                    // The redirect happens only when a posting exists at the swapped path.
                    // Otherwise the request stays on the page it asked for.
                    ChannelItem alternatePosting = CmsHttpContext.Current.Searches.GetByUrl(alternateLanguagePosting);
                    if (alternatePosting != null)
                    {
                        // The posting exists in the preferred language; redirect to that posting
                        HttpContext.Current.Response.Redirect(alternatePosting.Url);
                    }
                }
            }
        }

        public string TranslateImageUrl(string url)
        {
            // Every "en-us" in the url is replaced, including one outside the culture segment.
            return url.Replace("en-us",m_currentLanguage); 
        }

        /// <summary>
        /// Internalized version of GetString, which returns the default name
        /// if no localized strings exists.
        /// </summary>
        public string TranslateDisplayName(string name)
        {
            // Keys carry the "display" prefix, so the resources hold "displayHome" for the name
            // "Home".
            string localName = base.GetString("display" + name);
            if (localName == null)
                return name;
            else
                return localName;
        }

        /// <summary>
        /// Sets a cookie to state the current language is preferred
        /// </summary>
        public void SetLanguageCookie(string language)
        {
            HttpContext context = HttpContext.Current;

            // The incoming cookie is reused so the response overwrites the same name rather than
            // adding a second one.
            HttpCookie cookie = context.Request.Cookies[LANG_COOKIE_NAME];
            if (cookie == null)
            {
                cookie = new HttpCookie(LANG_COOKIE_NAME);
            }

            cookie.Value = language;
            // DateTime.MaxValue keeps the choice as a persistent cookie instead of one that ends
            // with the browser session.
            cookie.Expires = DateTime.MaxValue;
            context.Response.AppendCookie(cookie);
        }

        /// <summary>
        /// Returns the current language in this HttpContext
        /// </summary>
        public string GetLanguageCookie()
        {
            HttpContext context = HttpContext.Current;
            HttpCookie cookie = context.Request.Cookies[LANG_COOKIE_NAME];
            if (cookie != null && cookie.Value != null && Array.Exists(CultureInfo.GetCultures(CultureTypes.AllCultures), culture => String.Compare(culture.Name, cookie.Value, true) == 0))
                return cookie.Value;
            else
            {
                // Without a cookie, or with one that names no known culture, the default is written
                // back, so later requests find one.
                string language = "en-us";
                SetLanguageCookie(language);

                return language;
            }
        }
    }
}

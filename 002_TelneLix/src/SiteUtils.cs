using System;
using Microsoft.ContentManagement.Publishing;
using System.Web;

namespace TelneLix
{
    public class SiteUtils
    {
        public SiteUtils()
        {
        }

        public static Channel GetChannel(string channelPath)
        {
            // These overloads use the current request's CMS context. The explicit-context versions
            // can be used elsewhere.
            return GetChannel(channelPath, CmsHttpContext.Current);
        }

        public static Channel GetChannel(string channelPath, CmsContext context)
        {
            // The as cast gives null when the path is missing or names something other than a
            // Channel.
            return context.Searches.GetByPath(channelPath) as Channel;
        }

        public static Template GetTemplate(string templatePath)
        {
            return GetTemplate(templatePath, CmsHttpContext.Current);
        }

        public static Template GetTemplate(string templatePath, CmsContext context)
        {
            // The result is null when nothing is found at the path or the item is not a Template.
            return context.Searches.GetByPath(templatePath) as Template;
        }

        /// <summary>
        /// This method fixes up some common issues in HTML (like leftover paragraph tags) that 
        /// make the HTML from CMS (which uses p's way too often for my taste) open more easily in
        /// Word.
        /// 
        /// The method turns out to be useful in more than one place, so this is a central location
        /// for this operations.
        /// </summary>
        public static string CleanPlaceholderHtml(string html)
        {
            string returnValue = html;

            // Replace any embedded tags with actual HTML tags
            returnValue = returnValue.Replace("~LT~", "<");
            returnValue = returnValue.Replace("~GT~", ">");

            // Switch out paragraph tags for line-breaks
            returnValue = returnValue.Replace("<p>", "");
            // "<p>a</p><p>b</p>" becomes "a<br>b<br>".
            returnValue = returnValue.Replace("</p>", "<br>");
            returnValue = returnValue.Replace("<P>", "");
            returnValue = returnValue.Replace("</P>", "<br>");

            return returnValue;
        }
    }
}

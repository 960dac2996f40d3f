/*
 * Reads an RSS feed from a URL into at most count entries, stripping HTML from titles and
 * descriptions. When doTruncate is set, descriptions are also cut to one line of about 150
 * characters.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;
using System.Web;

namespace Zenranix.Modeler.WindowsShell
{
	public static class RssUtil
	{
		public static List<RssItem> GetRssItems(String url, bool doTruncate, int count)
		{
			var result = new List<RssItem>();
			var rssDocument = new XmlDocument();
			// A null resolver stops the reader from fetching external resources such as DTDs.
			rssDocument.Load(new XmlTextReader(url) { XmlResolver = null });
			var maxNArticles = 0;
			var nodes = rssDocument.SelectNodes("//rss/channel/item");
			if (nodes == null)
				return result;
			
			foreach (XmlNode item in nodes)
			{
				// Stops after count items; a negative count never matches, so every item is read.
				if (maxNArticles == count)
					break;
				// Items without a pubDate element get the current time.
				var pubDateStr = DateTime.Now;
				var pubDateAsString = item["pubDate"];
				if(pubDateAsString != null)
					DateTime.TryParse(pubDateAsString.InnerText, out pubDateStr);
				
				var titleAsString = item["title"];
				var descriptionAsString = item["description"];
				var linkAsString = item["link"];
				
				
				result.Add(new RssItem
				{
					Title = titleAsString == null ? "" : DeHtmlify(titleAsString.InnerText.Trim()),
					Description = descriptionAsString == null ? "" :Truncate(DeHtmlify(descriptionAsString.InnerText.Trim()), doTruncate ? 150 : 0),
					Link = linkAsString == null ? "" :linkAsString.InnerText.Trim(),
					PublishDate = pubDateStr
				});
				++maxNArticles;
			}
			return result;
		}

		private static String DeHtmlify(String couldBeHtml)
		{
			var noHTMLNormalText = Regex.Replace(couldBeHtml, "<[^>]*>", string.Empty); // remove HTML tags
			var decodedHtml = HttpUtility.HtmlDecode(noHTMLNormalText); // Html entities (such as &nbsp; &amp; etc.) to characters
			return decodedHtml;
		}

		private static String Truncate(String text, int maxNumChars)
		{
			text = text.Replace("\n", " "); // Render in single line
			// A limit of zero means no truncation, which is what GetRssItems passes when
			// doTruncate is false.
			if (maxNumChars == 0 || text.Length <= maxNumChars)
				return text;
			// Example: with a limit of 150 and a 200 character text, the loop scans back from
			// index 150 to the nearest whitespace, cuts the text there and appends an ellipsis.
			for (var i = Math.Min(text.Length - 1, maxNumChars); i >= 0; i--)
			{
				if (Char.IsWhiteSpace(text[i]))
				{
					return text.Substring(0, i).Trim() + (text.Length > maxNumChars ? "..." : "");
				}
			}
			return text;
		}
	}
}

/*
 * Builds short one-line previews of XPath constraint text for display. Newlines become spaces and
 * long text is truncated with an ellipsis.
 */
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils {
	internal class XPathUtils {
		public static string ToShortString(XPathConstraint xpath, int maxLength = 12) {
			var showText = xpath.ToString();
			return ToShowString(showText, maxLength, "]");
		}

		/// <summary>
		/// The offset is found in the original text. It stays valid after newlines are swapped for
		/// spaces, because each replacement keeps the same length.
		/// </summary>
		internal static string ToShortString(LocationPath path, XPathConstraint xPath, int maxLength = 12) {
			var pos = path.Range.ToCursor(xPath.ToString());
			return xPath.ToString().Replace("\n", " ").Substring(pos).TruncateWithEllipsis(maxLength - 1);
		}

		/// <summary>
		/// Text no longer than maxLength is returned as is, with no suffix. Longer text is
		/// truncated to maxLength - 1 and then gets the suffix.
		/// </summary>
		internal static string ToShowString(string text, int maxLength, string suffix) {
			
			text = text.Replace("\n", " ");
			if (text.Length <= maxLength) {
				return text;
			}

			return $"{text.TruncateWithEllipsis(maxLength - 1)}{suffix}";
		}
	}
}

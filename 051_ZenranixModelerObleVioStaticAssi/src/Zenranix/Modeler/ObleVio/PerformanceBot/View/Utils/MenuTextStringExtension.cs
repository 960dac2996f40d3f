/*
 * Shortens text to a length limit that includes the ellipsis. When the cut falls inside a quoted
 * part, it keeps the closing quote. Text is returned unchanged if it fits, or if maxLength is not
 * larger than the ellipsis.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.View.Utils
{
    using System.Text.RegularExpressions;

    internal static class MenuTextStringExtension
    {
        private const string QUOTE = "'";
        private const string ELLIPSIS = "...";

        public static string TruncateWithEllipsisAndKeepQuotes(this string value, int maxLength, string ellipsis = ELLIPSIS, string quote = QUOTE)
        {
            var returnValue = value;
            var ellipsisLength = ellipsis.Length;
            if (value.Length > maxLength && maxLength > ellipsisLength)
            {
                var truncateIndex = maxLength - ellipsisLength;
                // Example: "Open 'Customer'" (15 chars) with maxLength 12 is first cut at index 9.
                // The prefix "Open 'Cus" holds one quote and the rest holds the other, so the cut
                // moves to 8, giving "Open 'Cu...'" of length 12.
                var containsQuote = value.Substring(truncateIndex).Contains(quote) &&
                                    Regex.Matches(value.Substring(0, truncateIndex), quote).Count % 2 == 1;
                truncateIndex = containsQuote ? truncateIndex - 1 : truncateIndex;
                returnValue = value.Substring(0, truncateIndex) + ellipsis + (containsQuote ? quote : string.Empty);
            }

            return returnValue;
        }
    }
}

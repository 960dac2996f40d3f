/*
 * Converts an inline CSS string into React style entries. Declarations split on ';' and then on
 * ':', and those without exactly two parts are dropped. Duplicate names that match ignoring case
 * keep the last value, so "color: red; Color: blue" gives color → blue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RestSharp.Extensions;

namespace Zenranix.Modeler.WebUI.Export.Util
{
    internal static class StyleUtil
    {
        public static Dictionary<string, string> ConvertInlineCssToReactStyle(string inlineCss)
        {
            return inlineCss
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(r => r.Split(':').Select(s => s.Trim()))
                .Where(x => x.ToArray().Length == 2)
                .GroupBy(r => r.ElementAt(0), StringComparer.InvariantCultureIgnoreCase)
                .ToDictionary(r => ConvertNameToCamelCase(r.Last().ElementAt(0)), r => r.Last().ElementAt(1));
        }

        private static string ConvertNameToCamelCase(string cssName)
        {
            var lowerCssName = cssName.ToLower().Replace('-', ' ');
            // Vendor prefixes other than -ms- get a capital first letter, for example
            // WebkitTransition versus msTransition.
            if (cssName.StartsWith("-") && !cssName.StartsWith("-ms-"))
            {
                return lowerCssName.ToPascalCase(CultureInfo.InvariantCulture);

            }
            return lowerCssName.ToCamelCase(CultureInfo.InvariantCulture);
        }
    }
}

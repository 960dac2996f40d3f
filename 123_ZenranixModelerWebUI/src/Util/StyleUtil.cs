/*
 * Turns an inline CSS declaration string into a map from camel-cased property names to values, the
 * shape React style objects use. Declarations are split on semicolons, each is then split on
 * colons, and names and values are trimmed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Util
{
    internal static class StyleUtil
    {
        public static Dictionary<string, string> ConvertInlineCssToReactStyle(this string inlineCss)
        {
            // Example: "font-size: 12px; ;color:red" gives fontSize → 12px and color → red, with
            // the empty entry removed. A declaration with no colon, or with a colon in its value,
            // splits into other than two parts and is dropped. A name repeated after conversion
            // makes ToDictionary throw.
            return
                inlineCss.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(r => r.Split(new char[] { ':' }).Select(s => s.Trim()))
                .Where(x => x.ToArray().Length == 2)
                .ToDictionary(r => ConvertNameToCamelCase(r.ElementAt(0)), r => r.ElementAt(1));
        }

        private static string ConvertNameToCamelCase(string cssName)
        {
            var converted = cssName.Replace('-', ' ');
            // Vendor-prefixed names other than -ms- get Pascal case, so -webkit-transition begins
            // with a capital; -ms- names and plain names get camel case.
            if (cssName.StartsWith("-") && !cssName.StartsWith("-ms-"))
            {
                return RestSharp.Extensions.StringExtensions.ToPascalCase(converted, CultureInfo.InvariantCulture);
            }
            else
            {
                return RestSharp.Extensions.StringExtensions.ToCamelCase(converted, CultureInfo.InvariantCulture);
            }
           
        }
    }
}

/*
 * Shared text and validation helpers that report failures as Result messages for the widget script
 * checks.
 */
using System.Linq;
using Jint;
using Jint.Native;
using Jint.Native.Object;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.JSEngine;

namespace Zenranix.Modeler.WebUI.JSEngine.Manager
{
    internal static class JsExtensionManagerHelpers
    {
        internal static string IndentLines(string text)
        {
            // All line-ending styles are split and then joined with "\n", so "a\r\nb" becomes "
            // a\n  b".
            return text.Split(new[] {"\r\n", "\r", "\n"}, System.StringSplitOptions.None)
                    .Select(line => $"  {line}")
                    .Separated("\n");
        }

        /// <summary>
        /// Reads an own or inherited property. Null and undefined both count as missing. An
        /// optional missing value succeeds with null, and any non-string value fails.
        /// </summary>
        internal static Result<string> ValidateStringValue(ObjectInstance jsObject, string valueKey, bool optional = false)
        {
            var value = jsObject.Get(valueKey);
            if (value == null || value.IsNull() || value.IsUndefined())
            {
                if (!optional)
                {
                    return Result.Failure<string>($"Missing property '{valueKey}'.");
                }
                return Result.Success((string)null);
            }

            if (!value.IsString())
            {
                return Result.Failure<string>($"Property '{valueKey}' must be a string.");
            }

            return Result.Success(value.AsString());
        }
    }
}

/*
 * Extracts parameter names from brace placeholders in a template string and applies the naming
 * rules that parameters must meet.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Common.Util;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class ParameterParser
    {
        /// <summary>
        /// The pattern matches braces with no nested braces inside; the slice strips the first and
        /// last characters, and only names that pass ValidateName are kept. For
        /// "/orders/{id}/{BaseUrl}", "id" is yielded if NameUtil accepts it, and "BaseUrl" is
        /// dropped because the reserved-word comparison ignores case.
        /// </summary>
        public static IEnumerable<string> Parse(string input) => Regex.Matches(input, "\\{([^{}]*)\\}")
            .Cast<Match>()
            .Select(match => match.Value)
            .Select(s => s[1..^1])
            .Where(s => ValidateName(s).Successful);

        public static Result ValidateName(string parameter) => Modeler.Common.NameUtil.IsValidName(Modeler.Common.NameConfig.StrictMaxLength255, parameter)
            .And(IsNotBaseUrl(parameter));

        private static Result IsNotBaseUrl(string parameter) => Result.Conditional(!parameter.Equals("baseurl", System.StringComparison.OrdinalIgnoreCase), (LocalizableString)$"The name '{parameter}' is a reserved word.");
    }
}

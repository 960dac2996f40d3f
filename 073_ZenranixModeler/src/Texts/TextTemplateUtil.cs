/*
 * Validates {n} placeholders in texts against the number of available parameters. The project
 * overload checks each translation chosen by GetTranslationsToCheck and reports each problem as an
 * error at the origin, tagged with the language. The string overload scans once: "{{" is an
 * escape, "{digits}" is a placeholder, indices start at one, and the highest index must not exceed
 * the parameter count.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Settings;
using System;
using System.Text;

namespace Zenranix.Modeler.Texts
{
    public static class TextTemplateUtil
    {
        public static void CheckPlaceHolders(IProject project, IProblems problems, IDocumentObject origin, Text textText, int parameterCount)
        {
            // Fallback translations are checked under the language they are filed under, so a
            // shared fallback is reported only once.
            foreach (var tuple in textText.GetTranslationsToCheck(project.Settings.LanguageSettings))
            {
                var (language, translation) = tuple;
                var problem = CheckPlaceHolders(translation.Text, parameterCount, " [" + language.Description + "]");
                if (problem.HasValue)
                {
                    problems.AddError(problem.Value).At(origin);
                }
            }
        }

        public static Option<ProblemDescription> CheckPlaceHolders(string text, int parameterCount, string languageSuffix)
        {
            var maxIndexFound = 0;
            var lastCharacterWasOpenBrace = false;
            // Only '{' starts parsing, and closing braces on their own are not examined. So "a}b"
            // passes.
            for (var i = 0; i < text.Length; i++)
            {
                if (!lastCharacterWasOpenBrace)
                {
                    if (text[i] == '{')
                    {
                        lastCharacterWasOpenBrace = true;
                    }
                    continue;
                }

                // handle double braces
                if (text[i] == '{')
                {
                    lastCharacterWasOpenBrace = false;
                    continue;
                }

                var indexNumber = new StringBuilder();
                // This loop advances i itself. The for loop's i++ then steps past the closing
                // brace.
                while (i < text.Length && char.IsDigit(text[i]))
                {
                    indexNumber.Append(text[i]);
                    i++;
                }
                if (indexNumber.Length == 0)
                {
                    // Raised for input such as "{a}" or "{}".
                    return ProblemDescriptions.CE0712__BRACE_SHOULD_BE_FOLLOWED_BY_NUMBER_OF_DIGITS_OR_ANOTHER_BRACE(languageSuffix);
                }

                if (i == text.Length)
                {
                    return ProblemDescriptions.CE0713__MISSING_CLOSE_BRACE_AT_END_OF_STRING(languageSuffix);
                }

                if (text[i] != '}')
                {
                    return ProblemDescriptions.CE0714__PLACEHOLDER_SHOULD_END_IN_CLOSING_BRACE(languageSuffix);
                }

                // TryParse fails when the digits overflow int, for example "{99999999999}".
                if (!int.TryParse(indexNumber.ToString(), out var indexValue))
                {
                    return ProblemDescriptions.CE0717__PLACEHOLDER_INDEX_TOO_BIG(indexNumber.ToString(), languageSuffix);
                }

                // Both "{0}" and "{00}" parse to zero and are rejected.
                if (indexValue == 0)
                {
                    return ProblemDescriptions.CE0716__PLACE_HOLDER_INDICES_START_AT_ONE_(languageSuffix);
                }

                maxIndexFound = Math.Max(maxIndexFound, indexValue);
                lastCharacterWasOpenBrace = false;
            }

            // Gaps are allowed, and only the maximum counts. Example: "Hi {1}, {3}" with
            // parameterCount 2 gives maxIndexFound 3, so CE0720 is returned.
            if (parameterCount < maxIndexFound)
            {
                return ProblemDescriptions.CE0720__PLACEHOLDER_INDEX_GREATER_THAN(maxIndexFound.ToString(), parameterCount.ToString(), languageSuffix);
            }

            return Option<ProblemDescription>.None;
        }
    }
}

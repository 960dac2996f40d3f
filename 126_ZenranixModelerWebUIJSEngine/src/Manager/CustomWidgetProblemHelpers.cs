/*
 * Checks the array that a widget's consistency-check script returns and turns each entry into a
 * typed problem with a severity. Every entry is checked, and all failures are gathered into one
 * indented report instead of stopping at the first bad entry. Each entry must be an object whose
 * listed properties are strings or absent, and only the message is required. Severity is matched
 * without regard to case and falls back to error when it is left out.
 */
using System.Linq;
using Jint;
using Jint.Native;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.JSEngine;
using Zenranix.Modeler.WebUI.Util;
using System.Collections.Generic;
using System;

namespace Zenranix.Modeler.WebUI.JSEngine.Manager
{
    public static class CustomWidgetProblemHelpers
    {
        /// <summary>
        /// Every property except the message may be missing or null.
        /// </summary>
        private static readonly string[] optionalProps = new[] { PROPERTY_KEY, SEVERITY, DOCUMENTATION_URL, STUDIO_MESSAGE, STUDIO_DOCUMENTATION_URL };
        /// <summary>
        /// Only these keys are read from each entry; any other property on the object is ignored.
        /// </summary>
        private static readonly string[] allProps = new[] { PROPERTY_KEY, SEVERITY, MESSAGE, DOCUMENTATION_URL, STUDIO_MESSAGE, STUDIO_DOCUMENTATION_URL };
        private const string PROPERTY_KEY = "property";
        private const string SEVERITY = "severity";
        private const string MESSAGE = "message";
        private const string DOCUMENTATION_URL = "url";
        private const string STUDIO_MESSAGE = "studioMessage";
        private const string STUDIO_DOCUMENTATION_URL = "studioUrl";
        private const string SEVERITY_ERROR = "error";
        private const string SEVERITY_WARNING = "warning";
        private const string SEVERITY_DEPRECATION = "deprecation";

        internal static Result<CustomWidgetProblemCollection> ToProblemCollection(JsValue jsResult)
        {
            if (jsResult == null || !jsResult.IsArray())
            {
                return Result.Failure<CustomWidgetProblemCollection>("Returned value must be an array of consistency errors.");
            }

            // ToArray runs every check once, so the success test and the error report below see
            // the same results.
            var results = jsResult.AsArray().Select(ToWidgetProblem).ToArray();

            if (results.All(x => x.Successful))
            {
                return Result.Success(new CustomWidgetProblemCollection(
                    results.Select(x => x.Value)));
            }
            else
            {
                // For example, if only entry 1 lacks a message the report reads "- The consistency
                // error at index 1 is not valid:" and then an indented line "  - Missing property
                // 'message'.".
                return Result.Failure<CustomWidgetProblemCollection>(
                    results.Select((x, index) => x.Failed ? $"- The consistency error at index {index} is not valid:\n{JsExtensionManagerHelpers.IndentLines(x.ErrorMessage)}" : null)
                        .Where(x => x != null).Separated("\n"));
            }
        }

        /// <summary>
        /// Collects every fault in one entry, such as a missing message together with a bad
        /// severity, before deciding whether the entry fails.
        /// </summary>
        private static Result<CustomWidgetProblem> ToWidgetProblem(JsValue jsValue)
        {
            if (!jsValue.IsObject())
            {
                return Result.Failure<CustomWidgetProblem>($"- expected an object, but got {jsValue.Type}.");
            }

            var jsObject = jsValue.AsObject();
            var validatedProps = new Dictionary<string, string>();
            var errorMessages = new List<string>();

            // A property that is absent or null is recorded as a null value. A property that is
            // present but not a string adds an error.
            allProps.ForEach(p =>
            {
                var validationResult = JsExtensionManagerHelpers.ValidateStringValue(jsObject, p,
                    optionalProps.Contains(p));
                if (validationResult.Failed)
                {
                    errorMessages.Add($"- {validationResult.ErrorMessage}");
                }
                else
                {
                    validatedProps[p] = validationResult.Value;
                }
            });

            var severity = ProblemSeverity.Error;
            // A severity that is not a string has already been reported by the loop above, so this
            // only checks which text was given.
            if (jsObject.HasProperty(SEVERITY) && jsObject.GetOwnProperty(SEVERITY).Value.IsString())
            {
                // ToLower lets "Warning" and "WARNING" match "warning". Any other text adds an
                // error and leaves severity as Error.
                switch (jsObject.GetOwnProperty(SEVERITY).Value.AsString().ToLower())
                {
                    case SEVERITY_ERROR:
                        severity = ProblemSeverity.Error;
                        break;
                    case SEVERITY_WARNING:
                        severity = ProblemSeverity.Warning;
                        break;
                    case SEVERITY_DEPRECATION:
                        severity = ProblemSeverity.Deprecation;
                        break;
                    default:
                        errorMessages.Add($"- the severity needs to be one of the following values: {string.Join(", ", SEVERITY_ERROR, SEVERITY_WARNING, SEVERITY_DEPRECATION)}");
                        break;
                }
            }

            if (errorMessages.Any())
            {
                return Result.Failure<CustomWidgetProblem>(errorMessages.Separated("\n"));
            }

            // GetOrDefault gives null for keys left out of the map, including optional properties
            // that were missing.
            var property = validatedProps.GetOrDefault(PROPERTY_KEY);
            var message = validatedProps.GetOrDefault(MESSAGE);
            var documentationUrl = validatedProps.GetOrDefault(DOCUMENTATION_URL);
            var studioMessage = validatedProps.GetOrDefault(STUDIO_MESSAGE);
            var studioDocumentationUrl = validatedProps.GetOrDefault(STUDIO_DOCUMENTATION_URL);

            return Result.Success(new CustomWidgetProblem(severity, message, documentationUrl, property, studioMessage, studioDocumentationUrl, "Error"));
        }
    }
}

/*
 * Converts the value returned by a custom widget's JavaScript into an array of Problem objects, or
 * into one failure message that describes every invalid entry. ToProblemCollection requires an
 * array and passes each element to ToProblem. ToProblem checks the string fields, parses the
 * severity, resolves an optional property key through ResolveProperty and translates the message
 * texts. Failures are collected rather than stopping at the first one, so a caller sees all bad
 * entries and all bad fields at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Translations;

namespace Zenranix.Modeler.WebUI.JSEngine.PreviewValues
{
    public static class ProblemsPreviewValue
    {
        /// <summary>
        /// These are the keys read from each returned object; message is the only one left out of
        /// optionalProps.
        /// </summary>
        private const string PROPERTY_KEY = "property",
            SEVERITY = "severity",
            MESSAGE = "message";

        private const string DOCUMENTATION_URL = "url",
            STUDIO_MESSAGE = "studioMessage",
            STUDIO_DOCUMENTATION_URL = "studioUrl";

        private const string SEVERITY_ERROR = "error",
            SEVERITY_WARNING = "warning",
            SEVERITY_DEPRECATION = "deprecation";

        private static readonly string[]
            optionalProps = new[] { PROPERTY_KEY, SEVERITY, DOCUMENTATION_URL, STUDIO_MESSAGE, STUDIO_DOCUMENTATION_URL },
            allProps = new[] { PROPERTY_KEY, SEVERITY, MESSAGE, DOCUMENTATION_URL, STUDIO_MESSAGE, STUDIO_DOCUMENTATION_URL };

        internal static Result<Problem[]> ToProblemCollection(
            this object jsResult, CustomWidget widget, IPluggableContentTranslator pluggableContentTranslator)
        {
            // Anything other than an object array, including null, fails the whole result before
            // any element is examined.
            if (jsResult is not object[] array)
                return Result.Failure<Problem[]>("Returned value must be an array of consistency errors.");

            var validatedItems = array.Select(x => ToProblem(x, widget, pluggableContentTranslator))
                .ToArray();

            if (validatedItems.All(x => x.Successful))
                return Result.Success(validatedItems.Select(x => x.Value).ToArray());

            // Only failed entries contribute, each under its zero-based array position with its
            // own lines indented beneath; a bad third element is reported at index 2.
            var errorMessage = validatedItems
                .Select((x, index) => x.Failed
                    ? Localizations.I18n("- The consistency error at index {0} is not valid:\n{1}", index,
                        ((string)x.ErrorMessage).IndentLines())
                    : null)
                .Where(x => x != null)
                .Separated("\n");

            return Result.Failure<Problem[]>(errorMessage);
        }

        private static Result<Problem> ToProblem(
            object jsValue, CustomWidget widget, IPluggableContentTranslator pluggableContentTranslator)
        {
            if (!(jsValue is IDictionary<string, object> jsObject))
                return Result.Failure<Problem>(
                    Localizations.I18n("- expected an object, but got {0}.", jsValue?.GetType().Name));

            var validatedProps = new Dictionary<string, string>();
            var errorMessages = new List<LocalizableString>();

            // Every key is checked even after one fails, so one result lists all field errors;
            // only keys that pass are stored in validatedProps.
            allProps.ForEach(p =>
            {
                var v = PreviewValueHelpers.ValidateStringValue(jsObject, p, optionalProps.Contains(p));

                if (v.Failed) errorMessages.Add("- ".NotI18n().Concat(v.ErrorMessage));
                else validatedProps[p] = v.Value;
            });

            // Error is the default when no severity is given. The name is matched ignoring case,
            // so "Warning" parses. An unknown string adds an error, and the value then left in
            // severity is never used because the method returns a failure.
            var severity = ProblemSeverity.Error;

            if (jsObject.ContainsKey(SEVERITY) &&
                jsObject[SEVERITY] is string severityStr &&
                !Enum.TryParse(severityStr, true, out severity))
                errorMessages.Add(Localizations.I18n("- the {0} needs to be one of the following values: {1}", SEVERITY,
                    string.Join(", ", SEVERITY_ERROR, SEVERITY_WARNING, SEVERITY_DEPRECATION)));

            var propertyKey = validatedProps.GetOrDefault(PROPERTY_KEY);
            // An empty or missing key yields no property and no error; a non-empty key that does
            // not resolve is rejected below.
            var property = ResolveProperty(propertyKey, widget);

            if (property == null && !string.IsNullOrEmpty(propertyKey))
                errorMessages.Add(Localizations.I18n("- Property '{0}' is an invalid key.", PROPERTY_KEY));

            if (errorMessages.Any()) return Result.Failure<Problem>(errorMessages.Separated("\n"));

            var description = pluggableContentTranslator.TranslateWidgetText(widget.Type,
                validatedProps.GetOrDefault(MESSAGE));

            // Without its own url the problem links to the widget type's help page.
            var documentationUrl =
                validatedProps.GetOrDefault(DOCUMENTATION_URL) ?? widget.Type.HelpUrl;

            var studioMessage = pluggableContentTranslator.TranslateWidgetText(widget.Type,
                validatedProps.GetOrDefault(STUDIO_MESSAGE));

            var studioDocumentationUrl = validatedProps.GetOrDefault(STUDIO_DOCUMENTATION_URL);

            var problem = new Problem(severity, new ProblemDescription("Error", description, documentationUrl));

            problem.StudioInformation(studioMessage, studioDocumentationUrl);
            // With no resolved property the problem is still attached to the widget, with an empty
            // caption.
            problem.AtProperty(widget, property?.GetFullCaption() ?? "");

            return problem;
        }

        private static WidgetProperty ResolveProperty(string propertyKey, CustomWidget widget)
        {
            if (string.IsNullOrEmpty(propertyKey)) return null;

            // A key without a slash names a property of the widget's own object. Otherwise it must
            // have the form list/position/property: "items/2/name" picks the second object of the
            // items property and resolves name on it.
            if (!propertyKey.Contains("/")) return widget.Object.ResolveProperty(propertyKey);

            var parts = propertyKey.Split('/');

            if (parts.Length != 3) return null;

            var objects = widget.Object.ResolveProperty(parts[0])?.Value.Objects;

            // Positions are one-based, so 0, a negative number, a non-numeric part or a position
            // beyond Count gives null. A missing list also gives null, because comparing with a
            // null count is false.
            return int.TryParse(parts[1], out var idx) && idx > 0 && idx <= objects?.Count
                ? objects[idx - 1].ResolveProperty(parts[2])
                : null;
        }
    }
}

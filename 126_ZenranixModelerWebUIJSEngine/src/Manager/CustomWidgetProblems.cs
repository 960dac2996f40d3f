/*
 * Holds the problems reported by a custom widget's script, sorts them by severity, and copies them
 * into the modeler's problem list. Each problem is added as an error, warning or deprecation,
 * which sets its help link and the widget property it points to. A property key is either a plain
 * property key or a path of the form "objectProperty/index/subProperty". The index in that path
 * counts from one.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using System;
using System.Linq;
using Jint.Native;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.JSEngine;
using Zenranix.Modeler.WebUI.JSEngine.Values;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.JSEngine.Manager
{
    /// <summary>
    /// Immutable value for one reported problem. Only the severity, property key and studio text
    /// are read directly, and the rest is exposed through GetDescription.
    /// </summary>
    internal class CustomWidgetProblem
    {
        public CustomWidgetProblem(
            ProblemSeverity severity,
            string message,
            string docsUrl = null,
            string propertyKey = null,
            string studioMessage = null,
            string studioDocsUrl = null,
            string errorCode = "Error")
        {
            Severity = severity;
            this.message = message;
            this.docsUrl = docsUrl;
            PropertyKey = propertyKey;
            StudioMessage = studioMessage;
            StudioDocsUrl = studioDocsUrl;
            this.errorCode = errorCode;
        }

        public string StudioMessage { get; }
        public string StudioDocsUrl { get; }
        public string PropertyKey { get; }
        public ProblemSeverity Severity { get; }
        private readonly string errorCode;
        private readonly string message;
        private readonly string docsUrl;

        /// <summary>
        /// A problem without its own docs URL falls back to the given default, which is the widget
        /// type's help URL.
        /// </summary>
        public ProblemDescription GetDescription(string defaultUrl) => new ProblemDescription(errorCode, message, docsUrl ?? defaultUrl);
    }

    /// <summary>
    /// Groups problems by severity so that callers can add each group through its own
    /// severity-specific method.
    /// </summary>
    internal class CustomWidgetProblemCollection
    {
        private readonly IDictionary<ProblemSeverity, IList<CustomWidgetProblem>> problems;

        public CustomWidgetProblemCollection(IEnumerable<CustomWidgetProblem> problems)
        {
            this.problems = new Dictionary<ProblemSeverity, IList<CustomWidgetProblem>>();
            ((ProblemSeverity[]) Enum.GetValues(typeof(ProblemSeverity))).ForEach(s => { this.problems.Add(s, new List<CustomWidgetProblem>()); });

            problems.ForEach(Add);
        }

        private void Add(CustomWidgetProblem problem)
        {
            problems[problem.Severity].Add(problem);
        }

        public IEnumerable<CustomWidgetProblem> Errors => problems[ProblemSeverity.Error];
        public IEnumerable<CustomWidgetProblem> Warnings => problems[ProblemSeverity.Warning];
        public IEnumerable<CustomWidgetProblem> Deprecations => problems[ProblemSeverity.Deprecation];
    }

    internal static class CustomWidgetProblemExtensions
    {

        /// <summary>
        /// Errors are added first, then warnings, then deprecations. Within each group the script's
        /// order is kept.
        /// </summary>
        public static void AddCustomWidgetProblems(this IProblems problems, CustomWidget customWidget, CustomWidgetProblemCollection cwProblemCollection)
        {
            var defaultUrl = customWidget.Type.HelpUrl;

            cwProblemCollection.Errors.ForEach(p => AddProblemInformation(problems.AddError(p.GetDescription(defaultUrl)), customWidget, p));
            cwProblemCollection.Warnings.ForEach(p => AddProblemInformation(problems.AddWarning(p.GetDescription(defaultUrl)), customWidget, p));
            cwProblemCollection.Deprecations.ForEach(p => AddProblemInformation(problems.AddDeprecation(p.GetDescription(defaultUrl)), customWidget, p));
        }
        private static void AddProblemInformation(this IProblem problem, CustomWidget customWidget, CustomWidgetProblem customProblem)
        {
            // Keys without "/" (or a null key) are matched directly against the widget's top-level
            // properties. Otherwise the key is read as a path into a list of sub-objects.
            var property = customProblem.PropertyKey?.Contains("/") != true
                ? customWidget.Object.Properties.FirstOrDefault(p => p.Type.Key == customProblem.PropertyKey)
                : GetPropertyFromSubObject(customWidget, customProblem.PropertyKey);

            // When no property matches, the problem is still attached to the widget with an empty
            // caption.
            problem.AtProperty(customWidget, property?.GetFullCaption() ?? "")
                .StudioInformation(customProblem.StudioMessage, customProblem.StudioDocsUrl);
        }

        private static WidgetProperty GetPropertyFromSubObject(CustomWidget customWidget, string propertyKey)
        {
            // For example, "items/2/caption" gives the tokens ["items", "2", "caption"]. Any other
            // number of segments gives null.
            var tokens = propertyKey.Split('/');
            if (tokens.Length != 3)
            {
                return null;
            }

            var objectPropertyKey = tokens[0];
            // The index counts from one, so 0, negative numbers and text that is not a number are
            // rejected.
            if (!int.TryParse(tokens[1], out var objectIndex) || objectIndex <= 0)
            {
                return null;
            }

            var subPropertyKey = tokens[2];
            var propertyWithObjects = customWidget.Object.Properties.FirstOrDefault(p => p.Type.Key == objectPropertyKey)?.Value.Objects;
            if (propertyWithObjects == null || propertyWithObjects.Count < objectIndex)
            {
                return null;
            }

            // "items/2/caption" reads the second sub-object, at offset 1, and returns its
            // "caption" property, or null if that sub-object has no such property.
            return propertyWithObjects[objectIndex - 1].Properties.FirstOrDefault(p => p.Type.Key == subPropertyKey);
        }
    }
}

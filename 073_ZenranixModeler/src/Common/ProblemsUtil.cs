/*
 * Extension helpers over IProblems that report name checks, widget references and failed Result or
 * Option values, add a problem by severity, and turn problems and their locations into anonymous
 * objects with lower-case keys. Helpers that may add nothing return a StubProblem, so callers can
 * chain At or AtProperty in every case. The conversion reads a location's document and element
 * according to its concrete type.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    public static class ProblemsUtil
    {
        /// <summary>
        /// Reports at a DocumentLocation built from the object.
        /// </summary>
        public static void CheckName(this IProblems problems, NameConfig config, IDocumentObject origin, string name)
        {
            CheckName(problems, config, new DocumentLocation(origin), name);
        }

        public static void CheckName(this IProblems problems, NameConfig config, ILocation location, string name)
        {
            Result result = NameUtil.IsValidName(config, name);

            if (result.Failed)
            {
                // An invalid name is reported as an error, and the early return skips the
                // deprecation check.
                AddErrorResult(problems, result).At(location);
                return;
            }

            // Don't show both error and deprecation warning
            Option<ProblemDescription> deprecated = NameUtil.CheckDeprecatedName(config, name);

            if (deprecated.HasValue)
            {
                problems.AddDeprecation(deprecated.Value).At(location);
            }
        }

        public static IProblem AddErrorIfFailed(this IProblems problems, Result result)
        {
            // A successful result adds nothing. The StubProblem returned absorbs any chained
            // location calls.
            return !result.Successful ? AddErrorResult(problems, result) : new StubProblem();
        }

        /// <summary>
        /// Checks a property that refers by name to a widget of type T on the origin's document (as
        /// the sign-in button names its validation message widget): an empty name is an error only
        /// when required; a name that no T of the document has is an error at the property.
        /// checkWidget, when given, checks the widget found.
        /// </summary>
        public static void CheckWidgetReference<T>(this IProblems problems, IDocumentObject origin, string propertyName, string widgetName, string widgetDescription, bool required, Func<T, Result> checkWidget)
            where T : class, IStorageObject, INamedObject
        {
            if (string.IsNullOrEmpty(widgetName))
            {
                if (required)
                    problems.LegacyAddError("No {0} is set.", propertyName).AtProperty(origin, propertyName);
                return;
            }

            // Searches every T in the origin's document and takes the first with an exactly equal
            // name.
            var widget = StorageUtil.GetAllStorageObjects<T>(origin.GetDocument()).FirstOrDefault(w => w.Name == widgetName);
            if (widget == null)
                problems.LegacyAddError("The {0} '{1}' is not {2} of this document.", propertyName, widgetName, widgetDescription).AtProperty(origin, propertyName);
            else if (checkWidget != null)
                problems.AddErrorIfFailed(checkWidget(widget)).AtProperty(origin, propertyName);
        }

        public static IProblem AddErrorIfHasValue(this IProblems problems, Option<ProblemDescription> problem)
        {
            // Adds an error only when the option holds a description.
            return !OptionUtil.IsNone(problem) ? problems.AddError(problem.Value) : new StubProblem();
        }

        public static void AddProblemIfHasValue(this IProblems problems, Option<Problem> problem)
        {
            if (OptionUtil.TryGetValue(problem, out var value))
            {
                problems.AddProblem(value);
            }
        }

        public static IProblem AddErrorResult(IProblems problems, Result result)
        {
            // The result's error message becomes the argument of the CE7247 description.
            return problems.AddError(ProblemDescriptions.CE7247__ADD_ERROR_RESULT_ERROR__PROBLEMS_UTILS(result.ErrorMessage));
        }

        /// <summary>
        /// String-format form of AddWarning, as LegacyAddError is of AddError: the warning holds the
        /// formatted text and no problem code.
        /// </summary>
        [StringFormatMethod("messageFormat")]
        public static IProblem AddWarning(this IProblems problems, string messageFormat, params object[] args)
        {
            // The warning is passed to problems.AddProblem and is returned to the caller even if
            // the collection does not keep it.
            var warning = new Problem(ProblemSeverity.Warning, messageFormat, args);
            problems.AddProblem(warning);
            return warning;
        }

        public static IProblem AddProblem(this IProblems problems, ProblemDescription problemDescription, ProblemSeverity severity)
        {
            // The switch has no default arm, so any severity other than these three throws
            // SwitchExpressionException.
            return severity switch
            {
                ProblemSeverity.Warning => problems.AddWarning(problemDescription),
                ProblemSeverity.Deprecation => problems.AddDeprecation(problemDescription),
                ProblemSeverity.Error => problems.AddError(problemDescription),
            };
        }

        /// <summary>
        /// The severity is given as its caption text, and each location is converted by
        /// LocationToObject.
        /// </summary>
        public static object ProblemToObject(IProblemInfo problem)
        {
            return new {
                name = problem.Name,
                severity = problem.Severity.GetCaption(),
                message = problem.Message,
                locations = problem.Locations.Select(LocationToObject),
                errorCode = problem.ErrorCode,
                docsUrl = problem.DocsUrl,
                studioMessage = problem.StudioMessage,
                studioDocsUrl = problem.StudioDocsUrl
            };
        }

        private static object LocationToObject(ILocation location)
        {
            // Missing elements and documents become empty id strings rather than null.
            return new {
                element_id = GetElement(location)?.ID.ToString() ?? "",
                document_id = GetDocument(location)?.ID.ToString() ?? "",
                element_text = location.GetElementText(),
                document_text = location.GetDocumentText(),
                module_text = location.GetModuleText()
            };
        }

        private static IStorageUnit? GetDocument(ILocation location)
        {
            // A DocumentLocation gives its document and a ProjectLocation gives its unit. Any
            // other kind of location gives null.
            switch (location)
            {
                case DocumentLocation documentLocation:
                    return documentLocation.Document;

                case ProjectLocation projectLocation:
                    return projectLocation.Unit;
            }

            return null;
        }

        private static IDocumentObject? GetElement(ILocation location)
        {
            // A location on the document itself has no separate element, so element_id comes out
            // empty for it.
            if (location is not DocumentLocation dlocation || dlocation.Object == dlocation.Document)
            {
                return null;
            }

            return dlocation.Object;
        }
    }
}

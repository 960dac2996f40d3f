/*
 * Extension helpers that turn failed Results or optional problem descriptions into errors, and
 * that turn problems into anonymous objects for serialization. When nothing is wrong the helpers
 * return a StubProblem, so callers can chain At or Named without checking the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.MergeLib;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common {
    public static class ProblemsUtil {
        /// <summary>
        /// The origin is wrapped as a DocumentLocation with no details.
        /// </summary>
        public static void CheckName(this IProblems problems, NameConfig config, IDocumentObject origin, string name)
            => problems.CheckName(config, new DocumentLocation(origin, ""), name);

        /// <summary>
        /// A valid name yields a StubProblem, on which At does nothing. An invalid name adds a
        /// legacy error carrying the Result's message at the location.
        /// </summary>
        public static void CheckName(this IProblems problems, NameConfig config, ILocation location, string name)
            => AddErrorIfFailed(problems, NameUtil.IsValidName(config, name)).At(location);

        public static IProblem AddErrorIfFailed(this IProblems problems, Result result) {
            if (!result.Successful) {
                return AddErrorResult(problems, result);
            }

            return new StubProblem();
        }

        public static IProblem AddErrorIfHasValue(this IProblems problems, Option<ProblemDescription> problem) {
            return problem.IsNone() ? new StubProblem() : problems.AddError(problem.Value);
        }

        public static IProblem AddErrorResult(IProblems problems, Result result)
            => problems.LegacyAddError(result.ErrorMessage);

        /// <summary>
        /// Builds an anonymous object; the severity is replaced by its caption and each location is
        /// flattened to ids and texts.
        /// </summary>
        public static object ProblemToObject(IProblemInfo problem) => new {
            problem.Name,
            Severity = problem.Severity.GetCaption(),
            problem.Message,
            Locations = problem.Locations.Select(LocationToObject),
            problem.ErrorCode,
            problem.DocsUrl,
            Arguments = ArgumentsToObject(problem.Arguments),
            problem.StudioMessage,
            problem.StudioDocsUrl
        };

        private static object ArgumentsToObject(Dictionary<string, string> arguments) {
            if (arguments == null || !arguments.Any())
                return null; // Json will not be generated; we prefer no value instead of empty array or object
            // The dictionary is split into two parallel lists. Example: {a: 1, b: 2} becomes Keys
            // [a, b] and Values [1, 2], in enumeration order.
            var keys = new List<string>();
            var values = new List<string>();
            foreach (var entry in arguments) {
                keys.Add(entry.Key);
                values.Add(entry.Value);
            }
            return new { Keys = keys, Values = values };
        }

        /// <summary>
        /// The element id is empty when the location is not a DocumentLocation or its element is
        /// the document itself. The document id is empty for any other location type.
        /// </summary>
        private static object LocationToObject(ILocation location) => new {
            ElementId = GetElement(location)?.ID.ToString() ?? "",
            DocumentId = GetDocument(location)?.ID.ToString() ?? "",
            ElementText = location.GetElementText(),
            DocumentText = location.GetDocumentText(),
            ModuleText = location.GetModuleText()
        };

        private static IStorageUnit GetDocument(ILocation location) {
            switch (location) {
                case DocumentLocation documentLocation:
                    return documentLocation.Document;
                case ProjectLocation projectLocation:
                    return projectLocation.Unit;
                default:
                    return null;
            }
        }

        private static IDocumentObject GetElement(ILocation location) {
            DocumentLocation documentLocation = location as DocumentLocation;
            // For any other location type both sides are null and compare equal, so the result is
            // null.
            return documentLocation?.Object == documentLocation?.Document ? null : documentLocation?.Object;
        }
    }
}

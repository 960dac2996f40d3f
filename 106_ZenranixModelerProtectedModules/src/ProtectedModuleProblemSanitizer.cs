/*
 * Rewrites problems whose locations fall in protected modules' implementation code so that they
 * point at API objects or generic messages instead. SanitizeProblems passes each problem through
 * SanitizeProblem and skips those it suppresses. It also keeps only one CE1707 or CE1708 problem
 * per severity and message. SanitizeProblem acts on problems that have any implementation
 * location. When the first location is in implementation code, a non-error is dropped, and an
 * error is replaced by a CE1708 translation error or a CE1707 internal error that lists what the
 * implementation uses. Otherwise the problem keeps its message, and its implementation locations
 * are remapped to the matching API object or the API module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules
{
    [Service]
    public class ProtectedModuleProblemSanitizer : IProblemSanitizer
    {
        private readonly IUsagesProvider usagesProvider;

        public ProtectedModuleProblemSanitizer(IUsagesProvider usagesProvider)
        {
            this.usagesProvider = usagesProvider;
        }

        public IEnumerable<Problem> SanitizeProblems(IProject project, IEnumerable<Problem> problems)
        {
            // Only CE1707 and CE1708 problems go into this list; all other problems pass through
            // even when duplicated.
            var uniqueErrorProblems = new List<Problem>();
            var result = new List<Problem>();
            foreach (var originalProblem in problems)
            {
                Option<Problem> sanitizedProblemOption = SanitizeProblem(project, originalProblem);
                if (!sanitizedProblemOption.HasValue)
                    continue;
                Problem sanitizedProblem = sanitizedProblemOption.Value;
                if (sanitizedProblem.HasErrorCode && (sanitizedProblem.ErrorCode.Equals("CE1707") || sanitizedProblem.ErrorCode.Equals("CE1708")))
                {
                    // Two CE1707 errors naming the same module and the same causes have equal
                    // messages, so only the first is kept.
                    if (uniqueErrorProblems.Any(uniqueP => uniqueP.Severity == sanitizedProblem.Severity && uniqueP.Message == sanitizedProblem.Message))
                        continue;
                    uniqueErrorProblems.Add(sanitizedProblem);
                }
                result.Add(sanitizedProblem);
            }

            return result;
        }

        private Option<Problem> SanitizeProblem(IProject project, Problem problem)
        {
            // This snapshot is what the final loop re-adds from, after ClearLocations or after the
            // problem is replaced.
            var locations = problem.Locations.ToList();
            // Problems with no location in an implementation module are returned unchanged.
            if (!locations.Any(IsImplementationLocation))
                return problem;

            if (IsImplementationLocation(locations.First()))
            {
                // Warnings and other non-error problems that start in implementation code are
                // suppressed entirely.
                if (problem.Severity != ProblemSeverity.Error)
                    return Option.None;

                // Building CE4899 with empty text just yields its error code for comparison. This
                // branch returns early, so the result is placed at the module and never gets
                // remapped API locations.
                if (problem.HasErrorCode && problem.ErrorCode.Equals(ProblemDescriptions.CE4899__TEXT_ERROR__TEXT("").ErrorCode))
                {
                    var module = problem.Locations.FirstOrDefault()?.GetModule();
                    var moduleMenuName = GetModuleName(module);
                    var languageCode = GetLanguage(problem.Message);
                    var protectedModuleTranslationError = new Problem(problem.Severity, ProblemDescriptions.CE1708__TRANSLATION_ERROR_IN_PROTECTED_MODULE(moduleMenuName, languageCode));
                    if (module != null)
                        protectedModuleTranslationError.AtModule(module);
                    return protectedModuleTranslationError;
                }

                var implementationModule = locations.First().GetModule();
                // Causes are the top-level identifiers used by the implementation documents in the
                // locations. References into protected modules are reduced to their module, and
                // the resulting strings are deduplicated.
                var protectedModuleNames = project.GetProtectedModules(false).Select(pm => pm.ApiModule.Name);
                var causes = locations
                    .Where(IsImplementationLocation)
                    .OfType<DocumentLocation>()
                    .Select(dl => dl.Document)
                    .Distinct()
                    .SelectMany(d => usagesProvider.GetAllUsagesFrom(d, false))
                    .SelectMany(u => u.TopLevelIdentifiers)
                    .Select(i => HideProtectedModuleDetails(i, protectedModuleNames))
                    .Select(ConvertToString)
                    .Distinct();
                // The replacement problem starts without locations; the loop below adds them.
                problem = new Problem(problem.Severity, ProblemDescriptions.CE1707__INTERNAL_ERROR_IN_PROTECTED_MODULE(implementationModule.Name, EnumerableUtil.CommaSeparated(causes)));
            }
            else
            {
                // The first location lies outside implementation code, so the original message
                // stays but its locations and tasks are rebuilt below.
                problem.ClearLocations();
                problem.ClearTasks();
            }

            // Each implementation location is swapped for its API object, or for the API module
            // when no object resolves; other locations are kept in order.
            foreach (var location in locations)
            {
                if (IsImplementationLocation(location))
                {
                    if (TryGetApiObject(location, out IDocumentObject apiObject))
                        problem.At(apiObject);
                    else
                        problem.At(new ProjectLocation(location.GetModule().ProtectedModule.Value.ApiModule));
                }
                else
                    problem.At(location);
            }

            return problem;
        }

        private static string GetModuleName(IModule module)
        {
            // For a module Foo at version 1.2 this yields "Foo [1.2]"; a null module yields "-".
            return module == null ? "-" : module.Name + " [" + module.ModuleSettings.Version + "]";
        }

        private string GetLanguage(string problemMessage)
        {
            var startLanguagePosition = problemMessage.IndexOf('[');
            // Returns the text from the first '[' on, so "Missing text [en_US]" gives "[en_US]".
            // When there is no '[' or it is the first character, the whole message is returned.
            return startLanguagePosition > 0 ? problemMessage.Substring(startLanguagePosition) : problemMessage;
        }

        private static bool IsImplementationLocation(ILocation location)
        {
            // Locations without a module count as not implementation.
            return location.GetModule()?.IsImplementationModule ?? false;
        }

        private bool TryGetApiObject(ILocation location, out IDocumentObject apiObject)
        {
            apiObject = null;
            if (location is DocumentLocation documentLocation && documentLocation.Object is IIdentifiable identifiable)
            {
                // The identifier is resolved from the location's own module; only a successful
                // result that is an IDocumentObject counts.
                var result = identifiable.Identifier.ResolveUntypedUncached(location.GetModule());
                if (result.Successful && result.Value is IDocumentObject apiDocumentObject)
                {
                    apiObject = apiDocumentObject;
                    return true;
                }
            }

            return false;
        }

        private IIdentifier HideProtectedModuleDetails(IIdentifier identifier, IEnumerable<string> protectedModuleNames)
        {
            var moduleIdentifier = identifier.GetAllIdentifiers().FirstOrDefault(i => i is ModuleIdentifier);
            // Identifiers outside protected API modules are returned whole; otherwise only the
            // module identifier remains, hiding the member names.
            if (moduleIdentifier == null || !protectedModuleNames.Contains(moduleIdentifier.Name))
                return identifier;

            return moduleIdentifier;
        }

        private static string ConvertToString(IIdentifier identifier)
        {
            // Produces text of the form Type 'identifier', using the identifier's type name.
            return $"{identifier.Type(true)} '{identifier}'";
        }
    }
}

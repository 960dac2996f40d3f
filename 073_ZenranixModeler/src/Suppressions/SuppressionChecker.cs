using Zenranix.Common;
using Zenranix.Modeler.Common;
using System;
using System.Linq;
using Zenranix.Modeler.ProjectUserSettings;

namespace Zenranix.Modeler.Suppressions
{
    /// <summary>
    /// Only warnings can be suppressed; errors and other severities never are.
    /// </summary>
    public class SuppressionChecker : ISuppressionChecker
    {
        private readonly SuppressionRules suppressionRules;

        public SuppressionChecker([NotNull] SuppressionRules suppressionRules)
        {
            this.suppressionRules = suppressionRules;
        }

        /// <summary>
        /// Will check if the given <see cref="IProblemInfo"/> is suppressed.
        /// Only warnings will be checked.
        /// </summary>
        /// <param name="problem">The problem info object to check for.</param>
        /// <returns>True if suppressed, otherwise false.</returns>
        public bool IsSuppressed(IProblemInfo problem)
        {
            // Without this check, a problem with no locations would count as suppressed, because
            // All is true on an empty sequence.
            if (problem.Severity != ProblemSeverity.Warning || problem.Locations.Count == 0)
            {
                return false;
            }

            // All (document) locations of the problem info object must be suppressed
            return problem.Locations.All(l => IsSuppressedForLocation(problem, l));
        }

        /// <summary>
        /// Will check if a problem, identified by <see cref="IProblemInfo"/>, is suppressed for a specific <see cref="ILocation"/>.
        /// Only warnings will be checked.
        /// </summary>
        /// <param name="problem">The problem info object to check for.</param>
        /// <param name="location">The location to check with.</param>
        /// <returns>True if suppressed, otherwise false.</returns>
        public bool IsSuppressedForLocation(IProblemInfo problem, ILocation location)
        {
            // The same guard as IsSuppressed, so direct callers get the same rule.
            if (problem.Severity != ProblemSeverity.Warning || problem.Locations.Count == 0)
            {
                return false;
            }

            // Marketplace-origin warnings are hidden regardless of the rule list. Otherwise any
            // single matching rule is enough.
            return (suppressionRules.SuppressAppStoreWarnings && location.FromAppStore) || suppressionRules.Suppressions.Any(s => SuppressionMatches(s, location, problem.ErrorCode));
        }

        private static bool SuppressionMatches(Suppression suppression, ILocation location, string errorCode)
        {
            // Locations that are not document locations get null module and document IDs. They
            // match only rules that filter all modules and documents.
            var documentLocation = location as DocumentLocation;

            var doc = location as DocumentLocation;
            Guid? moduleId = null;
            moduleId = doc?.Document.GetModule()?.ID;

            Guid? documentId = null;
            documentId = documentLocation?.Document.ID;

            var moduleEqual = suppression.FilterAllModules || suppression.ModuleID == moduleId;
            var documentEqual = suppression.FilterAllDocuments || suppression.DocumentID == documentId;
            // Case is ignored, so "cw0263" matches "CW0263".
            var errorEqual = suppression.FilterAllErrorCodes || string.Equals(errorCode, suppression.ErrorCodeFilter, StringComparison.InvariantCultureIgnoreCase);

            return moduleEqual && documentEqual && errorEqual;
        }
    }
}

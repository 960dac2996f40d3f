/*
 * Decides whether a problem is hidden by the project's suppression rules. Only warnings with at
 * least one location qualify. A problem is suppressed when every one of its locations is. A
 * location is suppressed by the app store switch or by any matching rule.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Suppressions
{
	public class SuppressionChecker : ISuppressionChecker
	{
		private readonly SuppressionRules suppressionRules;

		public SuppressionChecker([NotNull] SuppressionRules suppressionRules)
		{
			this.suppressionRules = suppressionRules;
		}

		public bool IsSuppressed(IProblemInfo problem)
		{
			// Only warnings are suppressed and location-less problems never are, so an empty Locations
			// cannot make All return true vacuously.
			if (problem.Severity != ProblemSeverity.Warning || problem.Locations.Count == 0)
			{
				return false;
			}

			return problem.Locations.All(l => this.IsSuppressedForLocation(problem, l));
		}

		public bool IsSuppressedForLocation(IProblemInfo problem, ILocation location)
		{
			if (problem.Severity != ProblemSeverity.Warning || problem.Locations.Count == 0)
			{
				return false;
			}

			return (this.suppressionRules.SuppressAppStoreWarnings && location.FromAppStore) ||
			       this.suppressionRules.Suppressions.Any(s => SuppressionMatches(s, location, problem.ErrorCode));
		}

		/// <summary>
		/// All three criteria must hold. Non-document locations get null module and document IDs,
		/// so only rules without ModuleID and DocumentID match them. Example: a rule with ModuleID
		/// M and ErrorCodeFilter "ce0001" matches a warning coded CE0001 in any document of M.
		/// </summary>
		private static bool SuppressionMatches(Suppression suppression, ILocation location, string errorCode)
		{
			DocumentLocation dl = location as DocumentLocation;
			DocumentLocation documentLocation = location as DocumentLocation;
			Guid? moduleId = (location is DocumentLocation) ? (Guid?) documentLocation.Document.GetModule()?.ID : null;
			Guid? documentId = dl?.Document.ID;

			bool moduleMatches = suppression.FilterAllModules || suppression.ModuleID == moduleId;
			bool documentMatches = suppression.FilterAllDocuments || suppression.DocumentID == documentId;
			bool errorCodeMatches = suppression.FilterAllErrorCodes || String.Equals(errorCode, suppression.ErrorCodeFilter, StringComparison.InvariantCultureIgnoreCase);

			return moduleMatches && documentMatches && errorCodeMatches;
		}
	}
}

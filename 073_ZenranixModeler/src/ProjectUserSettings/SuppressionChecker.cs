/*
 * Decides whether an error problem is hidden by the configured suppression rules.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.ProjectUserSettings
{
	public class SuppressionChecker
	{
		private readonly SuppressionRules suppressionRules;

		public SuppressionChecker([NotNull] SuppressionRules suppressionRules)
		{
			this.suppressionRules = suppressionRules;
		}

		public bool IsSuppressed(IProblemInfo problem)
		{
			// Non-error problems and problems without locations are never suppressed.
			if(problem.Severity != ProblemSeverity.Error || problem.Locations.Count == 0)
			{
				return false;
			}

			// all locations found to suppress
			return problem.Locations.All(l => IsSuppressedForLocation(problem, l));
		}

		public bool IsSuppressedForLocation(IProblemInfo problem, ILocation location)
		{
			if(problem.Severity != ProblemSeverity.Error || problem.Locations.Count == 0)
			{
				return false;
			}

			// A location is suppressed either by the app-store flag, when the location is from the
			// App Store, or by any single matching rule.
			return (suppressionRules.SuppressAppStoreWarnings && location.FromAppStore) 
				|| suppressionRules.Suppressions.Any(s => SuppressionMatches(s, location, problem.ErrorCode));
		}

		private static bool SuppressionMatches(Suppression suppression, ILocation location, string errorCode)
		{
			var docLocation = location as DocumentLocation;
			// Locations that are not document locations give null ids, and null ids match only
			// rules that are wildcards for that field.
			var moduleId  = (location as DocumentLocation)?.Document.GetModule()?.ID;
			var documentId = docLocation?.Document.ID;

			var sameModule = suppression.FilterAllModules || moduleId == suppression.ModuleID;
			var sameDocument = suppression.FilterAllDocuments || documentId == suppression.DocumentID;
			// Error codes are compared ignoring case, e.g. "ce0001" matches "CE0001".
			var sameErrorCode = suppression.FilterAllErrorCodes || string.Equals(errorCode, suppression.ErrorCodeFilter, System.StringComparison.InvariantCultureIgnoreCase);

			return sameModule && sameDocument && sameErrorCode;			
		}
	}
}

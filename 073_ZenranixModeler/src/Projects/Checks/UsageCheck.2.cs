/*
 * Gathers identifier usages from changed documents one at a time and turns each usage that fails
 * to resolve into an error problem. For every document it also reports which objects its usages
 * point to. The usages and problems of all documents are merged into one new problem list, which
 * ProjectChecker uses as the start of a check.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Checks
{
	[Service]
	class UsageCheck : IUsageCheck {
		readonly ChangedDocumentsProcessor<(IList<Usage>, IList<Problem>)> processor = new ChangedDocumentsProcessor<(IList<Usage>, IList<Problem>)>(runInParallel: false);

		public IProblems CheckUsages(IProject project, ProjectChanges changes)
		{
			var tuples = processor.ProcessChangedDocuments(project, changes, CheckDocumentUsages);
			return new Problems(
				Usages.From(tuples.SelectMany(x => x.Item1)),
				tuples.SelectMany(x => x.Item2));
		}

		/// <summary>
		/// Each distinct top-level identifier maps to one affected object: its identifiers are
		/// walked from last to first, and the first one that resolves against the document is
		/// taken. Identifiers where none resolves are dropped.
		/// </summary>
		static (IEnumerable<INamedObject>, (IList<Usage>, IList<Problem>)) CheckDocumentUsages(IDocument document) {
			var documentUsages = Usages.Collect(document).GetAllUsages();
			var affectedObjects = documentUsages
				.SelectMany(u => u.ToplevelIdentifiers)
				.Distinct()
				.SelectNotNull(identifier =>
					identifier.GetAllIdentifiers().Reverse().SelectNotNull(i => i.ResolveUntyped(document)).FirstOrDefault());
			var problems = documentUsages.SelectMany(Check).ToArray();
			return (affectedObjects, (documentUsages, problems));
		}

		static IEnumerable<Problem> Check(Usage usage)
		{
			// Usages flagged as ignored yield no problems.
			if (usage.IsIgnoredInChecks)
				return new Problem[0];

			// The owner and changed-by system identifiers are never checked.
			return usage.ToplevelIdentifiers.Except(new[] { SystemModule.OwnerId, SystemModule.ChangedById }).SelectNotNull(id => {
				var resolved = ResolveCache.Instance.ResolveUntyped(id, usage.Origin);
				if(resolved.Successful)
					return null;
				var typeDescription = Description.Type(id.ResolvedType, true);
				// For example, this gives "The selected <type> '<id>' " followed by the resolver's
				// error text, attached to the usage's property.
				var message = $"The selected {typeDescription} '{id}' {resolved.ErrorMessage}";
				var problem = new Problem(ProblemSeverity.Error, message);
				problem.AtProperty(usage.Origin, usage.PropertyName);
				return problem;
			});
		}
	}
}

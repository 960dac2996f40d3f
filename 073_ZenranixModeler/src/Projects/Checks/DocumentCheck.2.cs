/*
 * Runs the checkable objects of each changed document one after another, collecting their problems
 * into the shared problem list. Documents of modules with protected metadata are skipped, and name
 * resolutions made during each document's check are recorded and handed back to the document
 * processor.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Checks
{
	[Service]
	class DocumentCheck : IProjectCheck {
		/// <summary>
		/// Constructed with runInParallel false, so documents are checked one at a time.
		/// </summary>
		readonly ChangedDocumentsProcessor<Problem[]> processor = new ChangedDocumentsProcessor<Problem[]>(runInParallel: false);

		public int Weight => 3;

		public void Check(IProject project, ProjectChanges changes, IProblems problems) {
			processor
				.ProcessChangedDocuments(project, changes, doc => CheckDocument(doc, problems.Usages))
				.SelectMany(p => p)
				.ForEach(problems.AddProblem);
		}

		/// <summary>
		/// Returns the objects resolved during the check, as recorded by the ResolveCache, paired
		/// with the document's problems.
		/// </summary>
		static (IEnumerable<INamedObject>, Problem[]) CheckDocument(IDocument document, IUsages usages) {
			if (document.GetModule()?.ProtectedModuleMetadata != null)
				return (Enumerable.Empty<INamedDocument>(), new Problem[0]);

			var documentProblems = new Problems(usages);

			// Every Check call runs inside TrackResolves, so each lookup a checkable makes is
			// captured in the returned set.
			var resolves = ResolveCache.Instance.TrackResolves(() => {
				document.GetAllStorageObjects<ICheckable>().ForEach(checkable => checkable.Check(documentProblems));
			});
			var problems = documentProblems.GetAllProblems().Cast<Problem>().ToArray();

			return (resolves, problems);
		}
	}
}

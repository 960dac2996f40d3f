/*
 * Collects problems from every checkable storage object in each changed document, one document at
 * a time through a non-parallel changed-documents processor. Each document is checked against its
 * own empty copy of the problem collection while resolves are tracked. The processor therefore
 * receives both the document's problems and the identifiers resolved while checking it. Check then
 * flattens the per-document arrays into the shared collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects.Changes;

namespace Zenranix.Modeler.Projects.Checks
{
    [Service]
    class DocumentCheck : IProjectCheck
    {
        private readonly ChangedDocumentsProcessor<Problem[]> processor =
            new ChangedDocumentsProcessor<Problem[]>(parallel: false);

        public int Weight => 3;

        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            // Each processor result is one document's Problem array, and SelectMany merges them
            // before they are added one by one.
            processor.ProcessChangedDocuments(project, changes, doc => CheckDocument(doc, problems, cancellationToken))
                .SelectMany(p => p)
                .ForEach(problems.AddProblem);
        }

        public void OnProjectClosed()
        {
            processor.CleanUp();
        }

        private static (IEnumerable<IIdentifier>, Problem[]) CheckDocument(IDocument document, IProblems problems, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // A problem-free copy keeps this document's findings apart from those already in the
            // shared collection.
            var documentProblems = problems.CopyWithoutProblems();
            var resolvedElements = ResolveCache.Instance.TrackResolves(() =>
            {
                document.GetAllStorageObjects<ICheckable>()
                    .ForEach(checkable => checkable.Check(documentProblems));
            });

            return (resolvedElements.Select(identifiable => identifiable.Identifier),
                documentProblems.GetAllProblems().Cast<Problem>().ToArray());
        }
    }
}

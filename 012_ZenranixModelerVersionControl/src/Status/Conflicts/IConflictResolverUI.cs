/*
 * Declares the entry point that starts resolving conflicts in a document.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts
{
	internal interface IConflictResolverUI
	{
		void StartConflictResolution(IDocument document);
	}
}

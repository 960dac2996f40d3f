using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Operations
{
    public interface IStorageUI
    {
        void SaveUnit(IStorageUnit unit, IProject project, IProgressInfo info = null);

        /// <summary>
        /// Argument order differs from SaveUnit: the project comes first here.
        /// </summary>
        void DeleteUnit(IProject project, IStorageUnit root);

        /// <summary>
        /// Unlike SaveUnit, progress info has no default and must be passed.
        /// </summary>
        void ReplaceUnit(IStorageUnit oldUnit, IStorageUnit newUnit, IProject project, IProgressInfo info);

        /// <summary>
        /// Reverts the changes in the document by reverting to its last version.
        /// </summary>
        void DiscardChanges(Common.IDocument document);
    }
}

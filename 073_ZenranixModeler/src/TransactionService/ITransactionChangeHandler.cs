using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Progress;
using System.Collections.Generic;

namespace Zenranix.Modeler.TransactionService
{
    /// <summary>
    /// Receives the outcome of a model transaction. FinalizeTransaction notifies it, and a failure
    /// it signals comes back as TransactionFailedException.
    /// </summary>
    public interface ITransactionChangeHandler
    {
        /// <summary>
        /// Perform actions after IProject has been modified.
        /// </summary>
        void SyncChanges(IProject project, IEnumerable<IStorageUnit> unitsToSave, IEnumerable<IStorageUnit> unitsToDelete);

        /// <summary>
        /// Performs updates after IProject structure has changed.
        /// Typically the storage units have been removed/added, and need to be updated
        /// </summary>
        void HandleProjectStructureChanged(IProject project);

        /// <summary>
        /// Performs updates after IProject documents contents have been changed.
        /// Typically text/display name has changed, and need to be updated
        /// </summary>
        void HandleDocumentsContentsChanged(IProject project, IEnumerable<IDocument> documents);

        /// <summary>
        /// Notified when the project file itself changed, as opposed to units or documents.
        /// </summary>
        void HandleProjectFileChanged();
    }
}

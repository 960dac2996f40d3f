using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.VersionControl.Status.States
{
    /// <summary>
    /// Represents status panel state on document level which is one level deeper in an object hierarchy.
    /// This state is entered after drilling down from a project level status panel.
    /// Project-level states won't implement that interface due to the 'fact' that
    /// top-level status panel usages is very limited.
    /// </summary>
    internal interface IDocumentLevelState
    {
        IStorageUnit Unit { get; }

        /// <summary>
        /// A null filter means every item is shown; None means no grid can be made for this state.
        /// </summary>
        Option<IDocumentStatusGrid> CreateGrid(System.Func<DocumentStatusItem, bool> filter = null);

        /// <summary>
        /// None when the item has no object-level view to drill into.
        /// </summary>
        Option<ObjectLevelState> GetObjectLevelState(DocumentStatusItem item);
    }
}

using System.Collections.Generic;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DiffLib.Status
{
    /// <summary>
    /// Encodes an item of the document status, where the document is a persisted Studio Pro model
    /// document (<see cref="IStorageObject"/>).
    /// </summary> 
    public abstract class DocumentStatusItem
    {
        /// <summary>
        /// Gets the persisted document object this document status item refers to.
        /// </summary>
        public abstract Option<IStorageObject> ObjectOption { get; }

        /// <summary>
        /// Gets the elements in the document that were changed.
        /// </summary>
        public abstract IReadOnlyList<ObjectStatusItem> ObjectStatusItems { get; }

        /// <summary>
        /// Gets a value indicating whether this row only contains visual changes.
        /// </summary>
        public abstract bool IsPurelyVisual { get; }
    }
}

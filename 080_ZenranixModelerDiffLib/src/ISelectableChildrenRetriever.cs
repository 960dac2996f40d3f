using System.Collections.Generic;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DiffLib
{
    /// <summary>
    /// An interface that lets clients take a persisted units and return whether those units have
    /// direct children that have user-workable recognizable user presentations.
    /// </summary>
    public interface ISelectableChildrenRetriever
    {
        /// <summary>
        /// Collects all the immediate selectable children of the provided object.
        /// </summary>
        /// <param name="changedObject">The object whose recognizable children are sought.</param>
        /// <returns>An enumeration of those objects.</returns>
        IReadOnlyList<IStorageObject> CollectImmediateSelectableChildren( IStorageObject changedObject );
    }
}

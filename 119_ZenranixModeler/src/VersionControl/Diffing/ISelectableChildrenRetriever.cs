/*
 * Collects the immediate selectable children of a changed storage object as a read-only list.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public interface ISelectableChildrenRetriever
    {
        IReadOnlyList<IStorageObject> CollectImmediateSelectableChildren(IStorageObject changedObject);
    }
}

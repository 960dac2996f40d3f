/*
 * Hands each copy request for an undo-aware storage object straight to Replicator.MakeCopy,
 * together with the destination container, and returns its result.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Common
{
    [Service]
    class Copier : ICopier
    {
        public T MakeCopy<T>(T src, IStorageObject dstContainer) where T : IStorageObject, IUndoManagerProvider
        {
            return Replicator.MakeCopy(src, dstContainer);
        }
    }
}

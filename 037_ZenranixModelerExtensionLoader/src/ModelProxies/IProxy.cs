/*
 * Marks a proxy that exposes the storage object it wraps.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Extension.Loader.ModelProxies
{
    internal interface IProxy
    {
        IStorageObject Original { get; }
    }
}

/*
 * Lets a storage object carry out its Rescue step, given an old module.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Rescue
{
    public interface INeedRescue : IStorageObject
    {
        void Rescue(IModule oldModule);
    }
}

/*
 * Contract for saving a single storage unit within a given project.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Extension.Loader.ModelProxies.Transactions
{
    internal interface IUnitSaver
    {
        void SaveUnit(IStorageUnit unit, IProject project);
    }
}

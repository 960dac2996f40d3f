/*
 * Registers, as a service, the storage converter for IElementPath. It reads paths with
 * ElementPath.FromStorage and writes each one with its ToStorage.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    internal class IntegrationTypeConvertersProvider : IStorageTypeConvertersProvider
    {
        public IEnumerable<StorageTypeConverter> Converters
        {
            get
            {
                yield return StorageTypeConverter.Create<IElementPath>(ElementPath.FromStorage, (IElementPath p) => p.ToStorage());
            }
        }
    }
}

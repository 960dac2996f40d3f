/*
 * Contract that exposes a sequence of StorageTypeConverter instances through its Converters
 * property.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
    [RegisterAll]
    public interface IStorageTypeConvertersProvider
    {
        IEnumerable<StorageTypeConverter> Converters { get; }
    }
}

using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Main
{
    /// <summary>
    /// Base of the parts' converter providers (written from its callers): Init registers the types
    /// whose values are stored as text through their FromStorage/ToStorage methods, AnyConverters
    /// adds converters made otherwise. Converters runs Init once and gives both.
    /// </summary>
    public abstract class StorageTypeConvertersProvider : IStorageTypeConvertersProvider
    {
        private readonly List<StorageTypeConverter> registered = new List<StorageTypeConverter>();
        private bool initialized;

        public IEnumerable<StorageTypeConverter> Converters
        {
            get
            {
                if (!initialized)
                {
                    initialized = true;
                    Init();
                }

                return registered.Concat(AnyConverters).ToList();
            }
        }

        public virtual IEnumerable<StorageTypeConverter> AnyConverters => Enumerable.Empty<StorageTypeConverter>();

        public virtual void Init()
        {
        }

        protected void RegisterFromString<T>()
        {
            registered.Add(StorageTypeConverter.Create<T>());
        }
    }
}

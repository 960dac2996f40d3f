/*
 * Creates model elements from an interface or base type. It finds the one known concrete type that
 * can be assigned to that type and caches a factory for each requested type. The factory creates
 * the instance with a null first argument and the type argument of the IDocumentObject<> interface
 * it implements, or null if it has none.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Common
{
    public class ModelSdkModel : IModel
    {
        public T Create<T>() where T : class, IElement
        {
            return (T)instanceCreatorCache.GetOrCreate(typeof(T), type =>
            {
                // Single throws if no known type, or more than one, can be assigned to the
                // requested type, so each requested type needs exactly one implementation.
                var actualType = TypeCache.GetAllTypes().Single(t => type.IsAssignableFrom(t.Type));
                var containerType = actualType.Type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDocumentObject<>))?.GetGenericArguments()[0];

                return () => (T)(IElement)actualType.CreateInstance(null, containerType);
            })();
        }

        /// <summary>
        /// Keyed by the requested type, so the type scan runs once per type and later calls only
        /// invoke the cached factory.
        /// </summary>
        static readonly ConcurrentDictionary<Type, Func<IElement>> instanceCreatorCache = new ConcurrentDictionary<Type, Func<IElement>>();
    }
}

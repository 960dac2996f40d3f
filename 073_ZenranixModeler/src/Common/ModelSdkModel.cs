/*
 * Creates SDK model elements by interface. The first Create<T> finds the single known type
 * assignable to T and its IDocumentObject container type, then caches a factory for later calls.
 * Single throws unless exactly one type matches.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using static Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Common
{
	public class ModelSdkModel : IModel
	{
		private static readonly ConcurrentDictionary<Type, Func<IElement>> instanceCreatorCache = new();

		public T Create<T>() where T : class, IElement
		{
			return (T)instanceCreatorCache.GetOrCreate(typeof(T), type =>
			{
				var actualType = TypeCache.GetAllTypes().Single(t => type.IsAssignableFrom(t.Type));
				var containerType = actualType.Type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDocumentObject<>))?.GetGenericArguments()[0];
				return () => (T)actualType.CreateInstance(null, containerType);
			})();
		}
	}
}

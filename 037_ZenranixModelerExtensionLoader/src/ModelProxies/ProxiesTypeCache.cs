/*
 * Maps storage model types, proxy classes, API interfaces and identifier types to one another by
 * scanning this assembly once, at type initialization, for concrete IProxy classes. Each such
 * class needs exactly one public constructor whose first parameter is its model type, and exactly
 * one API interface left after removing IProxy and inherited interfaces. ProxyCache calls
 * CreateProxy, ModelProxy calls the two Create…For methods, and ProxyHelpers calls the two
 * lookups. Factory delegates are compiled once per key type and kept in concurrent dictionaries,
 * while the four maps are only read after the static constructor.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extension.Loader.ModelProxies
{
	internal static class ProxiesTypeCache
	{
		/// <summary>
		/// ToDictionary throws during initialization if two proxies share a model type or an API
		/// interface, or two model types share an identifier type.
		/// </summary>
		private static readonly IDictionary<Type, Type> apiInterfaceTypeToModelType;
		private static readonly IDictionary<Type, Type> modelTypeToProxyType;
		private static readonly IDictionary<Type, Type> identifierTypeToApiInterfaceType;
		private static readonly IDictionary<Type, Type> modelTypeToApiInterfaceType;

		/// <summary>
		/// Keyed by concrete model type; each value is a compiled constructor call of that type's
		/// proxy.
		/// </summary>
		private static readonly ConcurrentDictionary<Type, Func<IStorageObject, ProxyCache, object>>
			proxyCreatorCache = new ConcurrentDictionary<Type, Func<IStorageObject, ProxyCache, object>>();

		/// <summary>
		/// Keyed by API interface type; a None is cached as well, so an unmapped interface is not
		/// looked up again.
		/// </summary>
		private static readonly ConcurrentDictionary<Type, Option<Func<IStorageObject>>>
			instanceCreatorCache = new ConcurrentDictionary<Type, Option<Func<IStorageObject>>>();

		static ProxiesTypeCache()
		{
			// The types of this assembly that the runtime can load (a runtime without WPF loads its other types).
			var cache = GetLoadableTypes(Assembly.GetExecutingAssembly())
				.Where(t => t.IsClass && !t.IsAbstract && typeof(IProxy).IsAssignableFrom(t))
				.Select(proxyType =>
				{
					// Single throws if a proxy class has zero or several public constructors; its
					// first parameter is taken as the model type.
					var modelType = proxyType.GetConstructors().Single().GetParameters()[0].ParameterType;
					return (ProxyType: proxyType, ModelType: modelType, ApiInterface: FindApiInterface(proxyType),
						IdentifierType: FindIdentifierType(modelType));
				}).ToArray();

			apiInterfaceTypeToModelType = cache.ToDictionary(x => x.ApiInterface, x => x.ModelType);
			modelTypeToApiInterfaceType = cache.ToDictionary(x => x.ModelType, x => x.ApiInterface);
			modelTypeToProxyType = cache.ToDictionary(x => x.ModelType, x => x.ProxyType);
			identifierTypeToApiInterfaceType =
				cache.Where(x => x.IdentifierType.HasValue).ToDictionary(x => x.IdentifierType.Value,
					x => x.ApiInterface);
		}

		private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				// Types that failed to load appear as null entries in e.Types and are dropped.
				return e.Types.Where(t => t != null);
			}
		}

		public static Option<Type> GetApiInterfaceForIdTarget(IIdentifier id)
		{
			// Matched on the identifier's exact runtime type, so a subclass of a mapped identifier
			// type gives None.
			if (!identifierTypeToApiInterfaceType.TryGetValue(id.GetType(), out var apiInterface))
				return Option.None;

			return Option.Some(apiInterface);
		}

		public static Option<Type> GetApiInterfaceFor(IStorageObject modelObject)
		{
			if (!modelTypeToApiInterfaceType.TryGetValue(modelObject.GetType(), out var apiInterface))
				return Option.None;

			return Option.Some(apiInterface);
		}

		public static object CreateProxy(IStorageObject modelObject, ProxyCache proxyCache)
		{
			// The first call for a model type compiles (src, cache) => new
			// ProxyType((ModelType)src, cache); an unmapped model type throws KeyNotFoundException
			// from the indexer.
			return proxyCreatorCache.GetOrAdd(modelObject.GetType(), modelType =>
			{
				var constructor = modelTypeToProxyType[modelType].GetConstructors().Single();

				var sourceParameter = Expression.Parameter(typeof(IStorageObject));
				var proxyCacheParameter = Expression.Parameter(typeof(ProxyCache));

				return Expression.Lambda<Func<IStorageObject, ProxyCache, object>>(
					Expression.New(
						constructor,
						Expression.Convert(sourceParameter, modelType),
						proxyCacheParameter
					), sourceParameter, proxyCacheParameter
				).Compile();
			}).Invoke(modelObject, proxyCache);
		}

		public static Option<IStorageObject> CreateModelElementFor<TApiInterface>() where TApiInterface : IElement
		{
			return instanceCreatorCache.GetOrAdd(typeof(TApiInterface), apiInterfaceType =>
				{
					if (!apiInterfaceTypeToModelType.TryGetValue(apiInterfaceType, out var modelType))
						return Option.None;

					// The container type is T of IDocumentObject<T> when the model implements it,
					// otherwise null.
					var containerType = modelType.GetInterfaces()
						.FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDocumentObject<>))
						?.GetGenericArguments()[0];

					var cachedType = Database.TypeCache.GetCachedType(modelType);
					return Option.Some<Func<IStorageObject>>(() => cachedType.CreateInstance(null, containerType));
				})
				.Select(instanceCreator => instanceCreator());
		}

		public static Option<IStorageObject> CreateModelUnitFor<TApiInterface>() where TApiInterface : IAbstractUnit
		{
			return instanceCreatorCache.GetOrAdd(typeof(TApiInterface), apiInterfaceType =>
				{
					if (!apiInterfaceTypeToModelType.TryGetValue(apiInterfaceType, out var modelType))
						return Option.None;

					// The project model type is refused, so no project can be created this way.
					if (modelType == typeof(Zenranix.Modeler.Projects.Project))
						return Option.None;

					// The model type must have exactly one one-parameter constructor of any
					// visibility; it is invoked with a null of that parameter's type.
					var constructor = modelType.GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
						.Single(c => c.GetParameters().Length == 1);

					var idParameterType = constructor.GetParameters().Single().ParameterType;
					return Option.Some(Expression.Lambda<Func<IStorageObject>>(
						Expression.New(constructor, Expression.Constant(null, idParameterType))).Compile());
				})
				.Select(instanceCreator => instanceCreator());
		}

		private static Type FindApiInterface(Type proxyType)
		{
			// For example, with IProxy, IFoo and IElement implemented and IFoo extending IElement,
			// removing IProxy and IFoo's bases leaves IFoo; two unrelated leftovers make Single
			// throw.
			var interfaces = proxyType.GetInterfaces().ToSet();
			interfaces.Remove(typeof(IProxy));
			proxyType.GetInterfaces().SelectMany(i => i.GetInterfaces()).ForEach(baseInterface =>
			{
				interfaces.Remove(baseInterface);
			});

			return interfaces.Single();
		}

		private static Option<Type> FindIdentifierType(Type modelType)
		{
			// Only an Identifier property declared on the model type itself counts; an inherited
			// one is ignored, and one typed as the general IIdentifier is rejected.
			var prop = modelType.GetProperties()
				.SingleOrDefault(p => p.Name == "Identifier" && p.DeclaringType == modelType);

			if (prop == null)
				return Option.None;

			if (prop.PropertyType == typeof(IIdentifier))
				throw new NotSupportedException();

			return Option.Some(prop.PropertyType);
		}
	}
}

/*
 * Extension methods that turn storage objects and identifiers into API proxies through a
 * ProxyCache, after checking the requested API type against ProxiesTypeCache, and that turn
 * proxies back into their storage objects.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extension.Loader.ModelProxies
{
	internal static class ProxyHelpers
	{
		public static IQualifiedName<TApiType> ProxyId<TApiType>(this Identifier original,
			ProxyCache proxyCache) where TApiType : class
		{
			// Requires the exact mapped API interface, so asking for one of its base interfaces
			// throws.
			if (ProxiesTypeCache.GetApiInterfaceForIdTarget(original).Value != typeof(TApiType))
				throw new InvalidCastException($"Cannot expose {original} as an identifier for {typeof(TApiType)}");

			return new QualifiedNameProxy<TApiType>(original, proxyCache);
		}

		public static TProxy ProxyAs<TProxy>(this IStorageObject original, ProxyCache proxyCache)
			where TProxy : class
		{
			// A null object yields null rather than an error.
			if (original == null)
				return null;

			return (TProxy)proxyCache.Proxy(original);
		}

		public static Option<TApiBaseType> ProxyAsBase<TApiBaseType>(this IStorageObject original,
			ProxyCache proxyCache) where TApiBaseType : class
		{
			var apiInterfaceType = ProxiesTypeCache.GetApiInterfaceFor(original);
			if (!apiInterfaceType.HasValue)
				return Option.None;

			// Unlike ProxyId, any base type of the mapped interface is accepted.
			if (!typeof(TApiBaseType).IsAssignableFrom(apiInterfaceType.Value))
				throw new InvalidCastException($"Cannot expose {original} as {typeof(TApiBaseType)}");

			return Option.Some((TApiBaseType)proxyCache.Proxy(original));
		}

		public static TReal Unwrap<TReal>(this IAbstractUnit proxy) where TReal : class, IStorageObject
		{
			// A null proxy yields null; an object that is not an IProxy throws
			// InvalidCastException at the cast.
			return (TReal)((IProxy)proxy)?.Original;
		}

		public static TReal Unwrap<TReal>(this IElement proxy) where TReal : class, IStorageObject
		{
			return (TReal)((IProxy)proxy)?.Original;
		}
	}
}

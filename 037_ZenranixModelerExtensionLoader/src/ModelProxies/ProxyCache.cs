/*
 * Keeps one proxy per storage object, held in a weak table keyed by that object so an entry
 * disappears with it, and forwards transaction requests from proxies to the owner's provider.
 */
using System;
using System.Runtime.CompilerServices;
using Zenranix.Modeler.Extension.Loader.ModelProxies.Transactions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Extension.Loader.ModelProxies
{
	internal class ProxyCache
	{
		private readonly ConditionalWeakTable<IStorageObject, object> cachedProxies =
			new ConditionalWeakTable<IStorageObject, object>();

		private readonly Func<IProxyTransaction> transactionProvider;

		public IHasContext Context { get; }

		public ProxyCache(IHasContext context, Func<IProxyTransaction> transactionProvider)
		{
			this.transactionProvider = transactionProvider;
			Context = context;
		}

		public object Proxy(IStorageObject modelObject)
		{
			// GetValue returns the stored proxy when present, so the same object always yields the
			// same proxy from this cache.
			return cachedProxies.GetValue(modelObject, _ => ProxiesTypeCache.CreateProxy(modelObject, this));
		}

		public IProxyTransaction GetRunningTransaction()
		{
			return transactionProvider.Invoke();
		}
	}
}

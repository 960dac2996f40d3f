/*
 * Static access point to a single IContainer shared across the process. Initialize must run before
 * any resolve, or the precondition check fails. Resolve and ResolveAll forward to the
 * Obsolete-prefixed methods, which trace the request and its result.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility.DIContainer
{
    public static class ServiceLocator
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Each Initialize call replaces the container held here.
        /// </summary>
        private static IContainer? container;

        public static void Initialize(IContainer theContainer)
        {
            Validate.ArgumentNotNull(theContainer, nameof(theContainer));
            container = theContainer;
        }

        public static T ObsoleteResolve<T>() where T : class
        {
            Validate.Precondition(container != null, "ServiceLocator hasn't been initialized yet");
            LoggerUtil.Trace(logger, "Resolving root {0}...", typeof(T).FullName);
            var instance = container.Resolve<T>();
            LoggerUtil.Trace(logger, "{0} resolved to {1}.", typeof(T).FullName, instance);
            return instance;
        }

        /// <summary>
        /// Same behaviour as ObsoleteResolve.
        /// </summary>
        public static T Resolve<T>() where T : class => ObsoleteResolve<T>();

        public static IEnumerable<T> ResolveAll<T>() where T : class => ObsoleteResolveAll<T>();

        public static IEnumerable<T> ObsoleteResolveAll<T>() where T : class
        {
            Validate.Precondition(container != null, "ServiceLocator hasn't been initialized yet");
            LoggerUtil.Trace(logger, "Resolving root {0}...", typeof(T).FullName);
            // ResolveAll on the container returns every instance of T as a sequence.
            var instances = container.ResolveAll<T>();
            LoggerUtil.Trace(logger, "{0} resolved to {1}.", typeof(T).FullName, instances);
            return instances;
        }
    }
}

/*
 * Declares the container's operations: registering an implementation type for a service type,
 * resolving one instance by generic or runtime type, resolving every registration of a service,
 * and AllowOverrides, whose effect the implementation decides.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.DIContainer
{
    /// <summary>
    /// The dependency container built by ContainerFactory (implemented by SimpleInjectorContainer).
    /// </summary>
    public interface IContainer
    {
        void Register<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService;

        TService Resolve<TService>() where TService : class;

        object Resolve(Type serviceType);

        IEnumerable<TService> ResolveAll<TService>() where TService : class;

        void AllowOverrides();
    }
}

/*
 * Adapts a SimpleInjector Container to IContainer by forwarding each call; registrations made
 * through Register are always singletons.
 */
using Zenranix.Common;
using SimpleInjector;

namespace Zenranix.Modeler.Utility.DIContainer
{
    internal class SimpleInjectorContainer : IContainer
    {
        private readonly Container container;

        public SimpleInjectorContainer([NotNull]  Container container)
        {
            // Throws at runtime, since the NotNull annotation only informs analyzers.
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            this.container = container;
        }

        public void Register<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService
        {
            // SimpleInjector locks a container after its first resolve, so registering after that
            // throws.
            this.container.Register<TService, TImplementation>(Lifestyle.Singleton);
        }

        public TService Resolve<TService>()
            where TService : class
        {
            return this.container.GetInstance<TService>();
        }

        public object Resolve(Type serviceType)
        {
            return this.container.GetInstance(serviceType);
        }

        public IEnumerable<TService> ResolveAll<TService>()
            where TService : class
        {
            return this.container.GetAllInstances<TService>();
        }

        public void AllowOverrides()
        {
            // Registering the same service twice throws by default; this must be called before the
            // overriding Register.
            this.container.Options.AllowOverridingRegistrations = true;
        }
    }
}

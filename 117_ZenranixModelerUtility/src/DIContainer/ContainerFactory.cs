/*
 * Builds a SimpleInjector container from the types an ITypesProvider reports and returns it
 * wrapped as IContainer. Interfaces marked RegisterAll get a collection of all their concrete
 * implementations. Other interfaces get the single implementation that carries [Service]. Each
 * implementation gets one singleton registration, shared by every interface it serves and also
 * registered under its own concrete type. Requests for anything unregistered fail with a
 * ContainerConfigurationException whose message explains the likely cause.
 */
using SimpleInjector;
using SimpleInjector.Advanced;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility.DIContainer
{
    public class ContainerFactory
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly ITypesProvider typesProvider;

        public ContainerFactory(ITypesProvider typesProvider)
        {
            this.typesProvider = typesProvider;
        }

        public IContainer CreateContainer()
        {
            var container = new Container();
            var typedContainer = new SimpleInjectorContainer(container);
            LoggerUtil.Trace(logger, "Configuring container.");
            {
                // Singleton by default
                container.Options.LifestyleSelectionBehavior = new SingletonLifestyleSelectionBehavior();

                // Runs only when SimpleInjector finds no registration. It never supplies one; it
                // only chooses which error to throw.
                container.ResolveUnregisteredType += (sender, args) =>
                {
                    var service = args.UnregisteredServiceType;

                    if (service.IsInterface)
                    {
                        // Unlike RegisterTypes, this filter has no NotInjectable check, so such an
                        // interface known to the provider falls through to the messages below.
                        var allTypes = typesProvider.GetTypes().Where(type => type.IsInterface && !type.IsNested && !type.IsGenericTypeDefinition).ToList();
                        var isRegistered = allTypes.Contains(service);

                        if (!isRegistered)
                        {
                            throw new ContainerConfigurationException($"Interface '{service.FullName}' is not registered with the types provider.");
                        }

                        // RegisterAll interfaces are registered only as collections, so asking for
                        // the interface itself lands here.
                        if (service.HasAttribute<RegisterAllAttribute>(true))
                        {
                            throw new ContainerConfigurationException($"No implementation registered for interface '{service.FullName}'. " +
                                $"Type is marked with [RegisterAll] attribute, please verify that all injections are passed in as " +
                                $"`IEnumerable<{service.FullName}>`.");
                        }

                        throw new ContainerConfigurationException($"No implementation registered for interface '{service.FullName}'.");
                    }

                    // Non-interface requests end here, for example a concrete class that no
                    // interface registration placed in the cache.
                    throw new ContainerConfigurationException($"Cannot depend on a concrete type '{service.FullName}'.");
                };
                RegisterTypes(container);
            }

            container.RegisterInstance<IContainer>(typedContainer);
            LoggerUtil.Trace(logger, "Done configuring container.");

            return typedContainer;
        }

        private void RegisterTypes(Container container)
        {
            // Lets services depend on ITypesProvider and receive this same provider instance.
            container.RegisterInstance<ITypesProvider>(this.typesProvider);

            var allTypes = this.typesProvider.GetTypes();

            // Includes nested public and internal classes; only nested private classes, abstract
            // classes and open generics are excluded.
            var concreteTypes = allTypes.Where(
                type => type.IsClass
                    && !type.IsAbstract
                    && !type.IsNestedPrivate
                    && !type.IsGenericTypeDefinition).ToArray();

            var interfaces = allTypes.Where(
                type => type.IsInterface
                    && !type.IsNested
                    && !type.IsGenericTypeDefinition
                    && !type.HasAttribute<NotInjectableAttribute>(false)).ToList();

            // Maps each implementation type to one Registration, so a class serving two interfaces
            // is a single shared singleton.
            var registrationsCache = new Dictionary<Type, Registration>();
            foreach (var service in interfaces)
            {
                // Every candidate class assignable to the interface counts, including through a
                // base class.
                var implementations = concreteTypes.Where(service.IsAssignableFrom).ToArray();

                if (service.HasAttribute<RegisterAllAttribute>(true))
                {
                    // Every implementation of a RegisterAll interface must carry [Service]; a
                    // single one without it fails the whole configuration.
                    ValidateHaveServiceAttribute(implementations, service);
                    container.Collection.Register(service, implementations.Select(implementation => ToRegistration(implementation, registrationsCache, container)));
                }
                else
                {
                    // Here, classes without [Service] are silently ignored rather than rejected.
                    implementations = implementations.Where(x => x.HasAttribute<ServiceAttribute>(false)).ToArray();
                    // Two or more [Service] implementations throw.
                    ValidateNoMultiple(implementations, service);
                    // An interface with no [Service] implementation stays unregistered, and
                    // resolving it reaches the handler above.
                    if (implementations.Any())
                    {
                        container.AddRegistration(service, ToRegistration(implementations.Single(), registrationsCache, container));
                    }
                }
            }

            // register all the concrete types that are referenced 
            foreach (var type in registrationsCache)
            {
                // Registers each cached Registration under its concrete type as well, so resolving
                // the class directly returns the same instance as resolving it through its
                // interface.
                container.AddRegistration(type.Key, type.Value);
            }
        }

        private static Registration ToRegistration(Type implementation, IDictionary<Type, Registration> registrationsCache, Container container)
        {
            // The dictionary holds one singleton registration per implementation type.
            return registrationsCache.GetOrCreate(implementation, t => Lifestyle.Singleton.CreateRegistration(t, container));
        }

        private static void ValidateNoMultiple(ICollection<Type> implementations, Type service)
        {
            if (implementations.Count > 1)
            {
                throw new ContainerConfigurationException("More than one type is implementing interface {0} not marked with [RegisterAll]: {1}",
                    service.FullName,
                    implementations.Select(x => x.FullName).CommaSeparated());
            }
        }

        private static void ValidateHaveServiceAttribute(IEnumerable<Type> implementations, Type service)
        {
            var implementationsWithoutServiceAttribute = implementations.Where(type => !type.HasAttribute<ServiceAttribute>(false)).ToArray();
            if (implementationsWithoutServiceAttribute.Any())
            {
                throw new ContainerConfigurationException("Types {0} implement interface {1}, but lack the [Service] attribute.",
                    implementationsWithoutServiceAttribute.Select(x => x.FullName).CommaSeparated(),
                    service.FullName);
            }
        }

        /// <summary>
        /// Makes registrations that name no lifestyle singletons.
        /// </summary>
        private class SingletonLifestyleSelectionBehavior : ILifestyleSelectionBehavior
        {
            public Lifestyle SelectLifestyle(Type implementationType)
            {
                return Lifestyle.Singleton;
            }
        }
    }
}

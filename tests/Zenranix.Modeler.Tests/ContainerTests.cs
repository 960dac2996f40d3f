/*
 * Tests the IDE's dependency-injection container. Built from the IDE assembly's loadable types, it
 * resolves the startup services and itself, and it is handed to ServiceLocator. Built from a
 * hand-picked list of types through ListedTypesProvider, it refuses two services for one interface
 * when created and fails to resolve an interface that has none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;

// Program.CreateContainer sets the static ServiceLocator: tests that start containers run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Implemented by two [Service] classes, so building a container from all three types meets a
    /// clash.
    /// </summary>
    public interface IServedTwice { }

    [Service] public class FirstServer : IServedTwice { }

    [Service] public class SecondServer : IServedTwice { }

    /// <summary>
    /// Implemented by nothing, so resolving it must fail.
    /// </summary>
    public interface IServedByNone { }

    public class ContainerTests
    {
        /// <summary>
        /// Hands the factory exactly the listed types, so a container can be built from a few
        /// chosen types instead of a whole assembly.
        /// </summary>
        private sealed class ListedTypesProvider : ITypesProvider
        {
            private readonly IList<Type> types;

            public ListedTypesProvider(params Type[] types) => this.types = types;

            public IList<Type> GetTypes() => types;
        }

        [Fact]
        public void ContainerBuildsFromTheIdesOwnTypesAndResolvesTheStartsServices()
        {
            var container = Program.CreateContainer(new LoadableTypesProvider(typeof(Program).Assembly));

            var optionProvider = container.Resolve<IOptionProvider>();

            Assert.NotNull(optionProvider.Options);
            // The container registers itself as IContainer.
            Assert.Same(container, container.Resolve<IContainer>());
            // The start hands the container to the ServiceLocator for code that is not injected.
            Assert.Same(optionProvider, ServiceLocator.Resolve<IOptionProvider>());
        }

        [Fact]
        public void TwoServicesForOneInterfaceStopTheContainer()
        {
            var factory = new ContainerFactory(new ListedTypesProvider(typeof(IServedTwice), typeof(FirstServer), typeof(SecondServer)));

            var exception = Assert.ThrowsAny<Exception>(() => factory.CreateContainer());

            // The error names the interface that has two services.
            Assert.Contains(typeof(IServedTwice).FullName, exception.Message);
        }

        [Fact]
        public void AnInterfaceWithNoServiceCannotBeResolved()
        {
            // Creation succeeds with an unserved interface; the failure comes only on Resolve.
            var container = new ContainerFactory(new ListedTypesProvider(typeof(IServedByNone))).CreateContainer();

            var exception = Assert.ThrowsAny<Exception>(() => container.Resolve<IServedByNone>());

            // ToString includes inner exceptions, so the text is found even when the error is
            // wrapped.
            Assert.Contains("No implementation registered", exception.ToString());
        }
    }
}

/*
 * Assembles a project's ServiceDependencies from every injected published and consumed dependency
 * builder, stamping the project name and the VERSION constant.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.Dependencies
{
    [Service]
    public class ServiceDependenciesBuilder : IServiceDependenciesBuilder
    {
        /// <summary>
        /// Written into each result as SchemaVersion.
        /// </summary>
        public const string VERSION = "2.2";
        private readonly IEnumerable<IConsumedDependencyBuilder> consumedResourceBuilders;
        private readonly IEnumerable<IPublishedDependencyBuilder> publishedResourceBuilders;

        public ServiceDependenciesBuilder(
            IEnumerable<IConsumedDependencyBuilder> consumedResourceBuilders,
            IEnumerable<IPublishedDependencyBuilder> publishedResourceBuilders)
        {
            this.consumedResourceBuilders = consumedResourceBuilders;
            this.publishedResourceBuilders = publishedResourceBuilders;
        }

        public ServiceDependencies Build(IProject project)
        {
            var serviceDependencies = new ServiceDependencies { AppName = project.Name, SchemaVersion = VERSION };

            // SelectMany flattens each builder's results in enumeration order; with no builders
            // registered, the list stays empty, never null.
            serviceDependencies.Published.AddRange(publishedResourceBuilders.SelectMany(builder => builder.Build(project)));
            // Published items are gathered before consumed ones, so builder calls run in that
            // order.
            serviceDependencies.Consumed.AddRange(consumedResourceBuilders.SelectMany(builder => builder.Build(project)));

            return serviceDependencies;
        }
    }
}

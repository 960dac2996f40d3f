/*
 * Assembles the ServiceDependencies for a project. It stamps the project name and the schema
 * version, then appends the output of every injected published builder and every injected consumed
 * builder to the matching list.
 */
namespace Zenranix.Modeler.DataHub.Dependencies
{
    using System.Collections.Generic;
    using System.Linq;

    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Utility;

    [Service]
    public class ServiceDependenciesBuilder : IServiceDependenciesBuilder
    {
        /// <summary>
        /// Every result gets this value as SchemaVersion.
        /// </summary>
        private const string VERSION = "1.4";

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
            var result = new ServiceDependencies {
                AppName = project.Name,
                SchemaVersion = VERSION,
            };

            // Builders run in enumeration order and their results are flattened in that order;
            // with no builders, the lists stay empty.
            result.Published.AddRange(publishedResourceBuilders.SelectMany(builder => builder.Build(project)));
            result.Consumed.AddRange(consumedResourceBuilders.SelectMany(builder => builder.Build(project)));

            return result;
        }
    }
}

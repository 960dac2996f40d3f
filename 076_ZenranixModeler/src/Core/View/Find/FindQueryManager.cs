namespace Zenranix.Modeler.Core.View.Find
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Zenranix.Common;
    using Zenranix.Modeler.Utility;

    [Service]
    public class FindQueryManager : IFindQueryManager
    {
        /// <summary>
        /// The factories that are currently registered.
        /// </summary>
        private readonly IList<IFindQueryFactory> factories;

        public FindQueryManager([NotNull] IEnumerable<IFindQueryFactory> factories)
        {
            if (factories == null)
            {
                throw new ArgumentNullException(nameof(factories));
            }

            // Copied once so lookups don't re-enumerate the injected sequence and later changes to
            // it have no effect.
            this.factories = factories.ToList();
        }

        /// <summary>
        /// Gets the list of query factories currently known.
        /// </summary>
        public IList<IFindQueryFactory> Factories => this.factories.ToList();

        /// <summary>
        /// Gets the factory responsible for producing instances of a particular query type.
        /// </summary>
        /// <param name="queryType">The query type.</param>
        /// <returns>A factory for the requested query type.</returns>
        public IFindQueryFactory GetFactory(Type queryType)
        {
            if (queryType == null)
            {
                throw new ArgumentNullException(nameof(queryType));
            }

            // If several factories report the same query type, the first one registered wins.
            var factory = this.factories.FirstOrDefault(f => f.QueryType == queryType);
            if (factory == null)
            {
                // An unknown query type is an error, never a null result.
                throw new InvalidOperationException($"No factory found for query type '{queryType.FullName}'.");
            }

            return factory;
        }
    }
}

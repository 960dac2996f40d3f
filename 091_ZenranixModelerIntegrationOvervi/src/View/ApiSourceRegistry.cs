/*
 * Indexes every injected API source both as a list and by its identifier's Name. Callers can
 * enumerate the sources, look one up by name or identifier, or test whether a name is known.
 */
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using Zenranix.Modeler.IntegrationOverview.ApiSources;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.IntegrationOverview.View
{
    [Service]
    public class ApiSourceRegistry : IApiSourceRegistry
    {
        private readonly List<IApiSource> apiSources;
        private readonly Dictionary<string, IApiSource> apiSourcesByName;

        public ApiSourceRegistry(IEnumerable<IApiSource> apiSources)
        {
            this.apiSources = apiSources.ToList();
            // ToDictionary throws if two sources share a Name or a Name is null, so such a
            // duplicate makes construction fail. Keys use the default comparer, so "Catalog" and
            // "catalog" are different keys.
            apiSourcesByName = this.apiSources.ToDictionary(a => a.ApiSourceIdentifier.Name);
        }

        public IEnumerable<IApiSource> GetAll() => apiSources;

        public IApiSource GetOrDefault(string name)
        {
            return apiSourcesByName.GetOrDefault(name);
        }

        /// <summary>
        /// Only the identifier's Name is used for the lookup. Two identifiers with the same Name
        /// resolve to the same source.
        /// </summary>
        public IApiSource GetOrDefault(ApiSourceIdentifier apiSourceIdentifier)
        {
            return apiSourcesByName.GetOrDefault(apiSourceIdentifier.Name);
        }

        public bool Contains(string name)
        {
            return apiSourcesByName.ContainsKey(name);
        }
    }
}

/*
 * Picks the search provider to use. The injected providers are sorted once by Order, and
 * SearchProvider returns the first one that is Available, or null if none is. Availability is
 * checked again on every read.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Common
{
    [Utility.Service]
    public class SearchProviderFactory : ISearchProviderFactory
    {
        private readonly List<ISearchProvider> searchProviders;

        public SearchProviderFactory(IEnumerable<ISearchProvider> searchProviders)
        {
            this.searchProviders = searchProviders.OrderBy(s => s.Order).ToList();
        }

        public ISearchProvider SearchProvider =>
            searchProviders.FirstOrDefault(s => s.Available);
    }
}

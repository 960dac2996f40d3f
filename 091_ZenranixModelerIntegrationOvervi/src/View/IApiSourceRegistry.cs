/*
 * Lookup contract for the registered API sources: enumerate them all, find one by name or
 * identifier, or check whether a name is registered.
 */
using Zenranix.Modeler.IntegrationOverview.ApiSources;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using System.Collections.Generic;

namespace Zenranix.Modeler.IntegrationOverview.View
{
    public interface IApiSourceRegistry
    {
        IEnumerable<IApiSource> GetAll();
        IApiSource GetOrDefault(string name);
        IApiSource GetOrDefault(ApiSourceIdentifier apiSourceIdentifier);
        bool Contains(string name);
    }
}

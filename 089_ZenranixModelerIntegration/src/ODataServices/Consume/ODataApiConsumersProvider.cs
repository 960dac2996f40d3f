/*
 * Collects the project's consumed OData service documents from source modules, keeps those with a
 * non-empty catalog URL and converts each one to an API consumer, evaluated lazily.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.IntegrationOverview.ApiSources;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Consume
{
    [Service]
    public class ODataApiConsumersProvider : IApiConsumersProvider
    {
        public IEnumerable<IApiConsumer> GetApiConsumers(IProject project) => project.GetDocuments<ConsumedODataService>(ModuleTypeFilter.Source, AppStoreModuleFilter.Both).Where(s => !string.IsNullOrEmpty(s.CatalogUrl)).Select(s => s.ToApiConsumer());
    }
}

/*
 * Serves as the domain model's connector data source and returns a new CatalogConnectorData on
 * every call, so callers never share an instance.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Integration.Catalog;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    [Service]
    public class DomainModelConnectorDataProvider : IDomainModelConnectorDataProvider
    {
        public IConnectorData GetConnectorData()
        {
            return new CatalogConnectorData();
        }
    }
}

/*
 * Implements IConnectorData without adding any members of its own, so it carries no data itself.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    public class CatalogConnectorData : IConnectorData
    {
        
    }
}

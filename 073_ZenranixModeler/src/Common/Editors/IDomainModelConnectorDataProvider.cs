/*
 * Declares one method that supplies the connector data an editor needs.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Common.Editors
{
    public interface IDomainModelConnectorDataProvider
    {
        IConnectorData GetConnectorData();
    }
}

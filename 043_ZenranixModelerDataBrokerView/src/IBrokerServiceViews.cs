/*
 * Declares a view operation that opens a switch dialog for a consumed Kafka service, given the
 * kind of contract switch to perform.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker.View
{
    public interface IBrokerServiceViews
    {
        void ShowSwitchDialog(ConsumedKafkaService service, ContractSwitchType contractSwitchType);
    }
}

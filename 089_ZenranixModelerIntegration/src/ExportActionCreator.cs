/*
 * Service that builds an ExportAction inside the given activity and points its result handling at
 * the mapping's identifier; the output method stays at the constructor's file document export.
 */
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.MicroflowActions;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Integration
{
    [Service]
    internal class ExportActionCreator : MicroflowActionCreator<ExportMapping, ExportAction>
    {
        public override ExportAction CreateAction(ActionActivity container, ExportMapping exportMapping)
        {
            return new ExportAction(container)
            {
                ResultHandling = { MappingId = exportMapping.Identifier }
            };
        }
    }
}

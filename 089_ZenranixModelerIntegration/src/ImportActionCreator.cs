/*
 * Builds an ImportAction that is ready to use for a given ImportMapping. It creates the action,
 * binds a new mapping call to the action's ResultHandling, copies the mapping id and the root
 * object-handling backup onto it, and attaches the call.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
    [Service]
    internal class ImportActionCreator : MicroflowActionCreator<ImportMapping, ImportAction>
    {
        public override ImportAction CreateAction(ActionActivity container, ImportMapping importMapping)
        {
            var importAction = new ImportAction(container);
            var importMappingCall = new ImportMappingCall(importAction.ResultHandling);
            importMappingCall.SetMappingId(importMapping.Identifier);
            // Falls back to Error when the mapping defines no root backup.
            importMappingCall.ObjectHandlingBackup = importMapping.RootObjectHandlingBackup ?? ObjectHandlingBackupEnum.Error;
            importAction.ResultHandling.ImportMappingCall = importMappingCall;
            return importAction;
        }
    }
}

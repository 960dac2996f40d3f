/*
 * Runs once over microflows in source or protected modules, excluding app store modules. Each
 * microflow call action whose call has an old queue id gets a QueueSettings object holding that
 * id, attached to its call, and then FixIDs from the base class runs on the changed action.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Queues;

namespace Zenranix.Modeler.Microflows.Conversions
{
    public class MicroflowQueueSettingsConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "MicroflowQueueSettingsConversion";
            }
        }

        public override void Convert(IProject project)
        {
            foreach (Microflow microflow in project.GetDocuments<Microflow>(Projects.ModuleTypeFilter.SourceOrProtected, Projects.AppStoreModuleFilter.ExcludeAppStoreModules, false))
            {
                foreach (Actions.MicroflowCallAction action in microflow.GetAllStorageObjects<Actions.MicroflowCallAction>())
                {
                    // Actions whose call has no old queue id get no QueueSettings at all.
                    if (action.MicroflowCall.OldQueueId != null)
                    {
                        var queueSettings =  new QueueSettings(action);
                        queueSettings.QueueId = action.MicroflowCall.OldQueueId;
                        action.MicroflowCall.QueueSettings = queueSettings;
                        FixIDs(action);
                    }
                }
            }
        }
    }
}

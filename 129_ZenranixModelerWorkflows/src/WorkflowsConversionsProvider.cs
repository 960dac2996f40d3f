/*
 * Supplies the workflow module's one-time conversions as a fixed list. Every conversion object is
 * built afresh on each read of Conversions, and only the multi-user-task assignee conversion gets
 * the injected usages provider.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Conversion;
using Zenranix.Modeler.Workflows.Conversions;

namespace Zenranix.Modeler.Workflows
{
    [Service]
    public class WorkflowsConversionsProvider : IOneTimeConversionProvider
    {
        /// <summary>
        /// Kept only to hand to MultiUserTaskAssigneeAssociationConversion, the one conversion here
        /// that takes a constructor argument.
        /// </summary>
        private readonly IUsagesProvider usagesProvider;

        public WorkflowsConversionsProvider(IUsagesProvider usagesProvider)
        {
            this.usagesProvider = usagesProvider;
        }

        /// <summary>
        /// Expression-bodied, so each read allocates a new array and new conversion instances
        /// instead of returning earlier ones.
        /// </summary>
        public IEnumerable<IOneTimeConversion> Conversions => new IOneTimeConversion[]
        {
            new AddWorkflowSettingsConversion(),
            new SetSystemUserTargetConversion(),
            new WorkflowUserTaskOutcomeRemoveUniquenessConversion(),
            new MicroflowLockAndUnlockWorkflowSelectionConversion(),
            new RemoveUnknownLanguageConversion(),
            new MultiUserTaskAssigneeAssociationConversion(usagesProvider),
            new UserTaskActivityTypesConversion(),
            new TimerBoundaryEventsMetamodelConversion(),
            new PersistentIdConversion(),
            new EndOfParallelPathConversion(),
            new StateChangeEventHandlerConversion()
        };

        public int Weight => 2;
    }
}

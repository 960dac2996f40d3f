/*
 * Derives a Value for each old user task outcome, then copies that Value onto the outcome actions
 * that point at the outcome. Workflows must be processed first, since page client actions and
 * microflow actions read outcome.Value after resolving their old outcome reference. All three
 * passes visit only documents selected with the System module type filter, excluding app store
 * modules.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.Workflows.Pages.Actions;

namespace Zenranix.Modeler.Workflows.Conversion
{
    /// <summary>
    /// Gives each old user task's outcomes a Value derived from OldCaption, then points page and
    /// microflow outcome actions at that Value.
    /// </summary>
    internal class WorkflowUserTaskOutcomeRemoveUniquenessConversion : OneTimeConversionBase
    {
        public override string Name => "WorkflowUserTaskOutcomeRemoveUniquenessConversion";

        public override void Convert(IProject project)
        {
            foreach (Model.Workflow workflow in project.GetDocuments<Model.Workflow>(
                ModuleTypeFilter.System,
                AppStoreModuleFilter.Exclude, false))
            {
                foreach (OldUserTask oldUserTask in workflow.GetAllStorageObjects<OldUserTask>())
                {
                    // The set is rebuilt for each task, so names only have to differ among one
                    // task's outcomes. For example, two outcomes of one task that are both
                    // captioned Done end up with different Values, while outcomes of different
                    // tasks may share a Value.
                    var savedOutcomes = new HashSet<string>();
                    foreach (UserTaskOutcome outcome in oldUserTask.Outcomes)
                    {
                        var name = Zenranix.Modeler.Utility.StringUtil.GetUniqueName(outcome.OldCaption, savedOutcomes);
                        // Each chosen name joins the set, so later outcomes of the same task are
                        // checked against it.
                        savedOutcomes.Add(name);
                        outcome.Value = name;
                    }
                }
            }

            foreach (Page page in project.GetDocuments<Page>(
                ModuleTypeFilter.System,
                AppStoreModuleFilter.Exclude, false))
            {
                foreach (SetTaskOutcomeClientAction setTaskOutcomeClientAction in page.GetAllStorageObjects<SetTaskOutcomeClientAction>())
                {
                    UserTaskOutcome outcome = setTaskOutcomeClientAction.OldOutcomeId.Resolve(setTaskOutcomeClientAction);
                    // The action takes the outcome's uniquified Value. An unresolved
                    // outcome gives null.
                    setTaskOutcomeClientAction.OutcomeValue = outcome?.Value;
                }
            }
            
            foreach (Microflow microflow in project.GetDocuments<Microflow>(
                ModuleTypeFilter.System,
                AppStoreModuleFilter.Exclude, false))
            {
                foreach (SetTaskOutcomeAction setTaskOutcomeAction in microflow.GetAllStorageObjects<SetTaskOutcomeAction>())
                {
                    UserTaskOutcome outcome = setTaskOutcomeAction.OldOutcomeId.Resolve(setTaskOutcomeAction);
                    // Resolved the same way as the page actions, so an unresolved outcome leaves
                    // OutcomeValue null here too.
                    setTaskOutcomeAction.OutcomeValue = outcome?.Value;
                }
            }
        }
    }
}

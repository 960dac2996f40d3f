/*
 * Builds the Workflows tab of the project settings. It registers the tab and, only when asked for
 * that tab's controls, adds a user entity selector and two numeric fields. Each control reads and
 * writes the settings part given to the constructor through getter and setter lambdas, so all
 * edits go straight to that part. Committing is never blocked.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Settings;

namespace Zenranix.Modeler.Workflows.View.Settings
{
    public class WorkflowSettingsUIPart : IProjectSettingsUIPart
    {
        private readonly WorkflowsProjectSettingsPart workflowSettings;
        private const string TAB_NAME = "Workflows";

        public WorkflowSettingsUIPart(WorkflowsProjectSettingsPart workflowSettings)
        {
            this.workflowSettings = workflowSettings;
        }

        public void CollectTabs(ITabCollection tabs)
        {
            tabs.AddTab(TAB_NAME, 10);
        }

        public void CollectControls(string tabName, IGroup grp)
        {
            // Controls are requested per tab name, so any tab other than Workflows gets nothing
            // from this part.
            if (tabName != TAB_NAME)
                return;

            // Only entities that specialize the system module's user entity are offered, with that
            // user entity resolved in the settings part's context.
            grp.AddIdentifierSelector<EntityIdentifier, IEntity>(workflowSettings, "User entity", obj => CommonSelectors.SelectEntity(workflowSettings, obj, true, entity => 
                    entity.IsSpecializationOf(SystemModule.UserId.Resolve(workflowSettings))))
                .Get(() => workflowSettings.UserEntityId)
                .Set((v) =>
                {
                    workflowSettings.UserEntityId = v;
                });

            var executionGroup = grp.AddGroupBox("Execution");
            // The control allows 1 to 10 in steps of 1, the same maximum the label below states.
            executionGroup.AddNumericUpDown("Parallel workflow executions", 1, 10, 1)
                .Set(p =>
                {
                    workflowSettings.WorkflowEngineParallelism = p;
                }).Get(() => workflowSettings.WorkflowEngineParallelism);
            executionGroup.AddLabel("The maximum number of workflows that can be executed simultaneously (10 is the max).");

            // This has the same 1 to 10 range as the workflow executions field, but it writes the
            // default task parallelism instead.
            executionGroup.AddNumericUpDown("Parallel task executions", 1, 10, 1)
                .Set(p =>
                {
                    workflowSettings.DefaultTaskParallelism = p;
                }).Get(() => workflowSettings.DefaultTaskParallelism);
            executionGroup.AddLabel("The maximum number of workflow tasks that can be executed simultaneously (10 is the max).");
        }

        /// <summary>
        /// Returning true means this part never holds back the settings commit.
        /// </summary>
        public bool BeforeCommit()
        {
            return true;
        }
    }
}

/*
 * Supplies the Workflows settings UI part by wrapping a project settings object's
 * WorkflowsProjectSettingsPart in a new WorkflowSettingsUIPart, and reports a fixed weight of 10.
 */
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Settings;

namespace Zenranix.Modeler.Workflows.View.Settings
{
    [Service]
    public class WorkflowsProjectSettingsUIPartProvider : ProjectSettingsUIPartProviderBase
    {
        public override double Weight => 10;

        public override IProjectSettingsUIPart CreateUIPart(IProjectSettings projectSettings)
        {
            return new WorkflowSettingsUIPart(projectSettings.GetPart<WorkflowsProjectSettingsPart>());
        }
    }
}

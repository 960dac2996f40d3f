/*
 * Service that creates the workflow settings part for a project settings container and pre-fills
 * the user entity with the system module's user entity instead of the constructor's null.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Settings
{
    [Service]
    public class WorkflowsProjectSettingsPartProvider : IProjectSettingsPartProvider
    {
        public IProjectSettingsPart CreatePart(IProjectSettings container)
        {
            return new WorkflowsProjectSettingsPart(container) { UserEntityId = SystemModule.UserId };
        }
    }
}

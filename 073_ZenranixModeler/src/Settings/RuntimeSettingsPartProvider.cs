/*
 * Supplies the runtime part of the project settings, creating a new RuntimeSettings bound to the
 * given container on each call.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    [Service]
    internal class RuntimeSettingsPartProvider : IProjectSettingsPartProvider
    {
        public IProjectSettingsPart CreatePart(IProjectSettings container)
        {
            return new RuntimeSettings(container);
        }
    }
}

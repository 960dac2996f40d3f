/*
 * Marked RegisterAll, and creates one IProjectUserSettingsPart.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectUserSettings
{
    [RegisterAll]
    public interface IProjectUserSettingsPartFactory
    {
        IProjectUserSettingsPart Create();
    }
}

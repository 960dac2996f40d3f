/*
 * Factory whose Create returns a project user-settings part instance.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectUserSettings;

[RegisterAll]
public interface IProjectUserSettingsPartFactory
{
    IProjectUserSettingsPart Create();
}

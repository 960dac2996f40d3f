/*
 * Creates a settings part for the given project settings container. The result is declared never
 * null.
 */
using Zenranix.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings.WebUI;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{

    [RegisterAll]
    public interface IProjectSettingsPartProvider
    {
        [NotNull]
        IProjectSettingsPart CreatePart(IProjectSettings container);
    }
}

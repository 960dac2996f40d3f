using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Settings
{
    /// <summary>
    /// One part of the project settings (configurations, runtime, certificates...), held by the
    /// project settings document and created by an IProjectSettingsPartProvider.
    /// </summary>
    [ModelInterface("Settings", "ProjectSettingsPart")]
    public interface IProjectSettingsPart : IDocumentObject<IProjectSettings>
    {
    }
}

using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// The run configuration that is active for an app; it belongs to the app model an extension
    /// passes in, which the IDE does not give extensions yet.
    /// </summary>
    [Service]
    public class LocalRunConfigurationsService : ILocalRunConfigurationsService
    {
        public StudioPro.ExtensionsAPI.Model.Settings.IConfiguration GetActiveConfiguration(IModel model) => throw ExtensionServices.NoAppModel();
    }
}

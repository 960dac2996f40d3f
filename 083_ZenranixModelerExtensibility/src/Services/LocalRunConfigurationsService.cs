using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// The run configuration that is active for the app of the model an extension passes in.
    /// </summary>
    [Service]
    public class LocalRunConfigurationsService : ILocalRunConfigurationsService
    {
        public StudioPro.ExtensionsAPI.Model.Settings.IConfiguration GetActiveConfiguration(IModel model) =>
            (StudioPro.ExtensionsAPI.Model.Settings.IConfiguration)((ExtensionModel)model).Wrap(((ExtensionModel)model).Project.Settings.ConfigurationSettings.ActiveConfiguration, typeof(StudioPro.ExtensionsAPI.Model.Settings.IConfiguration));
    }
}

using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Settings;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services;

/// <summary>
/// High-level operations on local run configurations.
/// </summary>
public interface ILocalRunConfigurationsService
{
    /// <summary>
    /// Returns null when the model has no active local run configuration.
    /// </summary>
    Model.Settings.IConfiguration? GetActiveConfiguration(IModel model);
}

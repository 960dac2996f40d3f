/*
 * Read-only access to the top-level IConfiguration, which is not Model.Settings.IConfiguration.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.Model.Settings;
public interface IConfigurationService
{
    Zenranix.StudioPro.ExtensionsAPI.IConfiguration Configuration {get;}
}

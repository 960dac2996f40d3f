/*
 * Contract for reading and saving the Cloud Foundry settings.
 */
namespace Zenranix.Modeler.Deployment.CloudFoundry
{
    public interface ICloudFoundrySettingsManager
    {
        void SaveCloudFoundrySettings();

        CloudFoundrySettings GetCloudFoundrySettings();
    }
}

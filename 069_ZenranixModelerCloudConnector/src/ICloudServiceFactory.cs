/*
 * Declares a contract that supplies an ICloudService for a given endpoint address.
 */
namespace Zenranix.Modeler.CloudConnector
{
    public interface ICloudServiceFactory
    {
        ICloudService GetCloudService(string endpointAddress);
    }
}

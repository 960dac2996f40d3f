/*
 * Each call returns a new CloudServiceImpl with its own client for the given endpoint.
 */
namespace Zenranix.Modeler.CloudConnector
{
    public static class CloudServiceFactory
    {
        public static ICloudService GetCloudService(string endpointAddress)
        {
            return new CloudServiceImpl(endpointAddress);
        }
    }
}

namespace Zenranix.Modeler.AppStoreConnector.PackagesApi
{
    /// <summary>
    /// Creates clients for the marketplace package API and its two later versions.
    /// </summary>
    public interface IAppStoreClientFactory
    {
        IAppStoreClient Create();
        IAppStoreV2Client CreateV2();
        IAppStoreV3Client CreateV3();
    }
}

namespace Zenranix.Modeler.AppStoreConnector.PackagesApi
{
    /// <summary>
    /// Creates clients for the two marketplace API versions.
    /// </summary>
    public interface IAppStoreClientFactory
    {
        IAppStoreV2Client CreateV2();
        IAppStoreV3Client CreateV3();
    }
}

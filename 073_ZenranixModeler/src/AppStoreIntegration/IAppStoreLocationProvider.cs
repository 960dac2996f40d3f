namespace Zenranix.Modeler.AppStoreIntegration
{
    /// <summary>
    /// Where the Marketplace is, as the configured App Store service address gives it.
    /// </summary>
    public interface IAppStoreLocationProvider
    {
        /// <summary>
        /// The Marketplace page the Studio Pro download links point to.
        /// </summary>
        string AppStoreDownloadLocationModeler { get; }
    }
}

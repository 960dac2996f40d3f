namespace Zenranix.Modeler.Sharing.Export
{
    /// <summary>
    /// Uploads a package; on failure it throws instead of returning null.
    /// </summary>
    internal interface IModelShareUploader
    {
        /// <returns>
        /// Returns URL of created model share.
        /// </returns>
        string UploadPackage(string title, string description, byte[] packageFile);
    }
}

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Provides a way to validate urls for calling the Zenranix cloud.
    /// </summary>
    public interface IUrlValidator
    {
        /// <summary>
        /// Checks a URL before the cloud is called with it.
        /// </summary>
        bool IsValidUrl(string url);
    }
}

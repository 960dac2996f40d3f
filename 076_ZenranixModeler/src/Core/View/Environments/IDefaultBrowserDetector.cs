
namespace Zenranix.Modeler.Core.View.Environments
{
    /// <summary>
    /// Detects Default Web Browser.
    /// </summary>
    public interface IDefaultBrowserDetector
    {
        /// <summary>
        /// Determines if the current Windows Default Browser is known.
        /// </summary>
        bool IsWindowsBrowser { get; }

        /// <summary>
        /// Determines if the current macOS Default Browser is known.
        /// </summary>
        bool IsMacOSBrowser { get; }
    }
}

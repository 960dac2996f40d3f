/*
 * Contract for starting CEF once per process, with a log folder per version, and for shutting it
 * down when the application closes.
 */
namespace Zenranix.Modeler.UIFramework.WebView
{
    public interface ICefInitializer
    {
        void Initialize(string modelerVersion);
        void OnApplicationClosed();
    }
}

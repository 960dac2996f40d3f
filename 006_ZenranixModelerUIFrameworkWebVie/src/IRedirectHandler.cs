/*
 * Receives each redirect URL by reference and may replace it before the browser follows it.
 */
namespace Zenranix.Modeler.UIFramework.WebView
{
    public interface IRedirectHandler
    {
        void Handle(ref string url);
    }
}

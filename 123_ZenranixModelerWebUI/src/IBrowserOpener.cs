/*
 * Contract for opening a navigation document in a browser from a base URL and profile kind, and
 * for building a device URL.
 */
using Zenranix.Modeler.WebUI.Navigation;

namespace Zenranix.Modeler.WebUI
{
    public interface IBrowserOpener
    {
        bool OpenBrowser(NavigationDocument navigation, string baseUrl, bool useOpenIDLoginPage, ProfileKind kind);
        string GetDeviceUrl(string baseUrl, ProfileKind kind);
    }
}

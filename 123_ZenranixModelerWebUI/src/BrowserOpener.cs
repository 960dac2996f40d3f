using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Navigation;

namespace Zenranix.Modeler.WebUI
{
    /// <summary>
    /// Opens the running app in the system's browser for a profile of its navigation. The browser
    /// profiles open the pages the in-IDE browser shows (BrowserTabPlugin: index.html and the tablet
    /// and phone preview pages); an offline profile, and the address a device opens, name the
    /// profile in the query.
    /// </summary>
    [Service]
    internal class BrowserOpener : IBrowserOpener
    {
        private readonly IUrlOpener urlOpener;
        private readonly IDialogs dialogs;

        public BrowserOpener(IUrlOpener urlOpener, IDialogs dialogs)
        {
            this.urlOpener = urlOpener;
            this.dialogs = dialogs;
        }

        /// <summary>
        /// A profile the app's navigation does not enable is not opened: the user is told how to
        /// enable it. The app's own page is opened either way: no file of the IDE names an OpenID
        /// login page to open instead.
        /// </summary>
        public bool OpenBrowser(NavigationDocument navigation, string baseUrl, bool useOpenIDLoginPage, ProfileKind kind)
        {
            var profile = navigation.GetProfile(kind);
            if (profile == null || !profile.Enabled)
            {
                dialogs.Info("The profile '{0}' is not enabled in this app. You can open 'Navigation' to enable it.".I18n(kind.GetCaption()));
                return false;
            }

            var url = baseUrl.EnsureEndsWith("/");
            switch (kind)
            {
                case ProfileKind.Responsive:
                    url += DeviceType.Desktop.GetPreviewIndex();
                    break;
                case ProfileKind.Tablet:
                    url += DeviceType.Tablet.GetPreviewIndex();
                    break;
                case ProfileKind.Phone:
                    url += DeviceType.Phone.GetPreviewIndex();
                    break;
                default:
                    url = GetDeviceUrl(baseUrl, kind);
                    break;
            }

            urlOpener.OpenUrl(url);
            return true;
        }

        public string GetDeviceUrl(string baseUrl, ProfileKind kind) => baseUrl.EnsureEndsWith("/") + "?profile=" + kind;
    }
}

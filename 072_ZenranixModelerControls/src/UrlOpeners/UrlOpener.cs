/*
 * Opens external links in the default browser through the process runner, optionally sending an
 * analytics event first; if that step throws, an error dialog is shown. Portal links are built
 * from the PortalHome, HomeUrl and MyProfile settings and tagged with tracking query parameters.
 * The second IUrlOpener interface is implemented explicitly by forwarding to the public methods
 * without analytics events.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;
using System.Web;
using static Zenranix.Modeler.Internationalization.Localizations;

namespace Zenranix.Modeler.Controls.UrlOpeners
{
    [Service]
    public class UrlOpener : IUrlOpener, Zenranix.Modeler.Utility.IUrlOpener
    {
        private readonly IDialogs dialogs;
        private readonly IProcessRunner processRunner;
        private readonly IConfigurationProvider configurationProvider;
        private readonly IAnalyticsEventManager analyticsEventManager;

        public UrlOpener(IDialogs dialogs, IProcessRunner processRunner, IConfigurationProvider configurationProvider, IAnalyticsEventManager analyticsEventManager)
        {
            this.dialogs = dialogs;
            this.processRunner = processRunner;
            this.configurationProvider = configurationProvider;
            this.analyticsEventManager = analyticsEventManager;
        }

        public void OpenUrlWithModelerQuery(string url, ExternalLinkClickedEvent analyticsEvent = null)
        {
            // The string is parsed here, outside OpenUrl's try, so a malformed URL throws to the
            // caller instead of showing the error dialog.
            var uriBuilder = new UriBuilder(url);
            var queryParams = HttpUtility.ParseQueryString(uriBuilder.Query);

            // with this scheme Zenranix marketing can identify "businessmodeler" as the source, "software" as the content type and "modeler" as the campaign
            queryParams["utm_source"] = "businessmodeler";
            queryParams["utm_medium"] = "software";
            queryParams["utm_campaign"] = "modeler";

            // Existing parameters are kept and any utm values are overwritten; query x=1 becomes
            // x=1&utm_source=businessmodeler&utm_medium=software&utm_campaign=modeler, with the
            // values URL-encoded.
            uriBuilder.Query = queryParams.ToString();
            OpenUrl(uriBuilder.Uri.ToString(), analyticsEvent);
        }

        public void OpenUrlWithModelerQuery(Uri uri, ExternalLinkClickedEvent analyticsEvent = null)
        {
            OpenUrlWithModelerQuery(uri.ToString(), analyticsEvent);
        }

        public void OpenUrl(string url, ExternalLinkClickedEvent analyticsEvent = null)
        {
            try
            {
                // The event is sent before the browser opens, so it goes out even if opening
                // fails; a throw from SendEvent also lands in the catch, and then the URL is not
                // opened.
                if (analyticsEvent != null && analyticsEvent.IsValid)
                {
                    analyticsEventManager.SendEvent(() => analyticsEvent);
                }
                processRunner.OpenUrl(url);
            }
            catch (Exception e)
            {
                dialogs.Error(
                    "Unable to open the following URL in your default browser:\r\n\r\n{0}".I18n(url),
                    e.Message.NotI18n());
            }
        }

        public void OpenUrlFromSettings(string settingName)
        {
            // The setting value is opened exactly as stored, with no tracking parameters and no
            // analytics event.
            OpenUrl(configurationProvider.GetSetting(settingName));
        }

        public void OpenProjectDashboard(string sprintrProjectId)
        {
            // A null or whitespace project id falls back to the portal home link.
            string projectLink = GetProjectLinkOrDefault("project", sprintrProjectId);
            this.OpenUrlWithModelerQuery(projectLink);
        }

        public Uri GetProfileLink()
        {
            string myProfile = this.configurationProvider.GetSetting("MyProfile");
            return new Uri(this.GetHomeLink(this.PortalHomeStartUrl, "/link/" + myProfile), UriKind.Absolute);
        }

        public string GetHomeLink(string prefix, string postfix)
        {
            string homeUrl = this.configurationProvider.GetSetting("HomeUrl");
            // The parts are joined with no separators, so prefix must end in a dot and postfix
            // must start with a slash.
            return "https://" + prefix + homeUrl + postfix;
        }

        private string GetProjectLinkOrDefault(string linkBase, string linkPostfix)
        {
            string portalHomeStartUrl = this.PortalHomeStartUrl;
            if (string.IsNullOrWhiteSpace(linkPostfix))
            {
                return this.GetHomeLink(portalHomeStartUrl, "/link/home");
            }

            // Id 42 gives .../link/project/42; the id is inserted without escaping.
            return this.GetHomeLink(portalHomeStartUrl, $"/link/{linkBase}/{linkPostfix}");
        }

        void Zenranix.Modeler.Utility.IUrlOpener.OpenUrlWithModelerQuery(string url) => OpenUrlWithModelerQuery(url);
        void Zenranix.Modeler.Utility.IUrlOpener.OpenUrlWithModelerQuery(Uri uri) => OpenUrlWithModelerQuery(uri);
        void Zenranix.Modeler.Utility.IUrlOpener.OpenUrl(string url) => OpenUrl(url);
        /// <summary>
        /// Passing null makes the dashboard fall back to the portal home link.
        /// </summary>
        void Zenranix.Modeler.Utility.IUrlOpener.OpenDeveloperPortal() => OpenProjectDashboard(null);
        void Zenranix.Modeler.Utility.IUrlOpener.OpenProfile() => OpenUrlWithModelerQuery(GetProfileLink());

        /// <summary>
        /// The trailing dot makes PortalHome a host label in front of HomeUrl.
        /// </summary>
        private string PortalHomeStartUrl => this.configurationProvider.GetSetting("PortalHome") + ".";
    }
}

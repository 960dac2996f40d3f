/*
 * Opens help, how-to, support and troubleshooting pages through the injected URL opener, and turns
 * page names into absolute addresses with the URL resolver. Opening a help page with a form title
 * also sends an analytics event that names the form and the page.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Utility.Help
{
    [Service]
    public class HelpPageOpener : IHelpPageOpener
    {
        private const string COLLAB_TROUBLESHOOTING_URL = "collaborative-development-troubleshooting";

        private readonly IUrlOpener urlOpener;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IUrlResolver urlResolver;

        public HelpPageOpener(
            IUrlOpener urlOpener,
            IAnalyticsEventManager analyticsEventManager,
            IUrlResolver urlResolver)
        {
            this.urlOpener = urlOpener;
            this.analyticsEventManager = analyticsEventManager;
            this.urlResolver = urlResolver;
        }

        public void OpenHelpPage(string pageNameOrUrl, string formTitle = null)
        {
            // Only the empty string falls back to the overview page; null is passed to the
            // resolver unchanged.
            if (pageNameOrUrl == "") {
                pageNameOrUrl = "studio-pro-overview";
            }
            Uri helpPageUrl = urlResolver.GetAbsoluteHelpPageUrl(pageNameOrUrl);
            urlOpener.OpenUrlWithModelerQuery(helpPageUrl.ToString());
            // Calls without a form title, such as the one from OpenTroubleshootingPage, send no
            // analytics event.
            if (!string.IsNullOrEmpty(formTitle))
            {
                // The event records the page name after the empty-string fallback, not the
                // caller's original argument.
                analyticsEventManager.SendEvent(() => new HelpButtonPressedAnalyticsEvent(formTitle, pageNameOrUrl));
            }
        }

        public Uri GetHelpPageUri(string pageNameOrUrl)
        {
            if (pageNameOrUrl == "")
            {
                pageNameOrUrl = "studio-pro-overview";
            }
            return urlResolver.GetAbsoluteHelpPageUrl(pageNameOrUrl);
        }

        public void OpenHowToPage(string howToName)
        {
            var helpPageUrl = urlResolver.ResolveHowToBaseUrl();
            // The how-to name is appended to the base URL as is, with no separator added, so any
            // separator must already be part of the base.
            urlOpener.OpenUrlWithModelerQuery($"{helpPageUrl}{howToName}");
        }

        public Uri SupportPageUrl => new Uri("https://support.example/");

        public void OpenSupportPage()
        {
            urlOpener.OpenUrl(SupportPageUrl.ToString());
        }

        public Uri TroubleshootingPageUrl => urlResolver.GetAbsoluteHelpPageUrl(COLLAB_TROUBLESHOOTING_URL);

        public void OpenTroubleshootingPage()
        {
            OpenHelpPage(COLLAB_TROUBLESHOOTING_URL);
        }
    }
}

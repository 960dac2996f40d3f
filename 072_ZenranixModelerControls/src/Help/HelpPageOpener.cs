/*
 * Service that turns help page names or URLs into absolute help addresses through the URL resolver
 * and opens them. When a form title is given, it also reports the press as an analytics event.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls.UrlOpeners;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;

namespace Zenranix.Modeler.Controls.Help;

[Service]
public class HelpPageOpener : IHelpPageOpener
{
    private readonly IUrlOpener urlOpener;
    private readonly IAnalyticsEventManager analyticsEventManager;
    private readonly IUrlResolver urlResolver;
    private const string COLLAB_TROUBLESHOOTING_URL = "collaborative-development-troubleshooting";

    public HelpPageOpener(IUrlOpener urlOpener, IAnalyticsEventManager analyticsEventManager, IUrlResolver urlResolver)
    {
        this.urlOpener = urlOpener;
        this.analyticsEventManager = analyticsEventManager;
        this.urlResolver = urlResolver;
    }

    public void OpenHelpPage(string pageNameOrUrl, string formTitle = null)
    {
        // An empty name falls back to the overview page. A null name is passed to the resolver
        // unchanged.
        if (pageNameOrUrl == "")
        {
            pageNameOrUrl = "studio-pro-overview";
        }
        var uri = urlResolver.GetAbsoluteHelpPageUrl(pageNameOrUrl);
        urlOpener.OpenUrlWithModelerQuery(uri.ToString());
        // No event is sent when formTitle is null or empty.
        if (!string.IsNullOrEmpty(formTitle))
        {
            // The event records the page name after the empty-string fallback, so an empty request
            // is logged as the overview page.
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

    public Uri SupportPageUrl => new("https://support.vendor.example/");

    public Uri TroubleshootingPageUrl => urlResolver.GetAbsoluteHelpPageUrl(COLLAB_TROUBLESHOOTING_URL);
}

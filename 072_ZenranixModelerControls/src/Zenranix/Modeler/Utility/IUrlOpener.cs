/*
 * URL opening contract that accepts an optional analytics event per call, offers string and Uri
 * overloads with a modeler query, and provides fixed destinations plus a home link built from a
 * prefix and postfix.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Utility
{
    public interface IUrlOpener
    {
        void OpenUrlWithModelerQuery(String url, ExternalLinkClickedEvent analyticsEvent = null);
        void OpenUrlWithModelerQuery([NotNull] Uri uri, ExternalLinkClickedEvent analyticsEvent = null);
        void OpenUrl(String url, ExternalLinkClickedEvent analyticsEvent = null);

        void OpenDeveloperPortal();
        void OpenProjectDashboard(string sprintrProjectId);
        void OpenProfile();
        string GetHomeLink(string prefix, string postfix);
    }
}

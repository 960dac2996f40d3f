/*
 * Opens links as a string or Uri with a modeler query, as a plain URL, from a named setting, or as
 * a project dashboard. The first three methods take an optional analytics event. It also returns a
 * profile link and a home link.
 */
using System;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Controls.UrlOpeners
{
    public interface IUrlOpener
    {
        void OpenUrlWithModelerQuery(string url, ExternalLinkClickedEvent analyticsEvent = null);
        /// <summary>
        /// uri is marked NotNull and must be passed.
        /// </summary>
        void OpenUrlWithModelerQuery([NotNull] Uri uri, ExternalLinkClickedEvent analyticsEvent = null);
        void OpenUrl(string url, ExternalLinkClickedEvent analyticsEvent = null);
        void OpenUrlFromSettings(string settingName);
        void OpenProjectDashboard(string sprintrProjectId);

        Uri GetProfileLink();
        string GetHomeLink(string prefix, string postfix);
    }
}

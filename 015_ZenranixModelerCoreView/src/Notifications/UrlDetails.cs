/*
 * Holds an immutable link for a notification: the target Uri, the text shown for the link, and the
 * subject used to label it for analytics.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Notifications
{
    public class UrlDetails
    {
        public Uri Address { get; }

        public string UrlTitle { get; }

        public NotificationExternalLinkSubject AnalyticsEventSubject { get; }

        public UrlDetails([NotNull] Uri urlAddress, [NotNull] string urlTitle, NotificationExternalLinkSubject analyticsEventSubject)
        {
            // The title is checked before the address, so if both are invalid the caller gets an
            // ArgumentException for the title.
            if (string.IsNullOrEmpty(urlTitle))
            {
                throw new ArgumentException("Value cannot be null or empty.", nameof(urlTitle));
            }

            // A null address throws ArgumentNullException here; the empty-string case for it
            // cannot arise because the type is Uri.
            Address = urlAddress ?? throw new ArgumentNullException(nameof(urlAddress));
            UrlTitle = urlTitle;
            AnalyticsEventSubject = analyticsEventSubject;
        }
    }
}

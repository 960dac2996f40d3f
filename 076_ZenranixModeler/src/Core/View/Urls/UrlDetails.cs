/*
 * Immutable record of a link: a required address plus its localizable title and analytics
 * metadata, all fixed at construction.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.Urls;

public class UrlDetails
{
    public Uri Address { get; }

    public LocalizableString UrlTitle { get; }

    public AnalyticsMetaData AnalyticsMetaData { get; }

    public UrlDetails([NotNull] Uri urlAddress, LocalizableString urlTitle, AnalyticsMetaData analyticsMetaData)
    {
        ValidateMore.LocalizableStringArgument(urlTitle, nameof(urlTitle));

        // The title check runs first, so an invalid title is reported even when the address is
        // also null.
        Address = urlAddress ?? throw new ArgumentNullException(nameof(urlAddress));
        UrlTitle = urlTitle;
        AnalyticsMetaData = analyticsMetaData;
    }
}

/*
 * Analytics event for one catalog search. It records the search status and request duration and,
 * on failure, a reason and an HTTP status code, and ToDictionary flattens these into string pairs.
 */
using System.Net;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.IntegrationOverview.Catalog;

public class CatalogSearchedEvent : IAnalyticsEvent
{
    private CatalogSearchedStatus status;
    private long requestDuration;
    private string errorMessage;
    private readonly string errorHttpStatusCode;

    public CatalogSearchedEvent(
        CatalogSearchedStatus status,
        long requestDuration,
        HttpStatusCode? errorHttpStatusCode,
        string errorMessage = "")
    {
        this.status = status;
        this.requestDuration = requestDuration;
        this.errorMessage = errorMessage;
        // Format "D" gives the enum's numeric value, so HttpStatusCode.NotFound becomes "404"; no
        // status gives an empty string.
        this.errorHttpStatusCode = errorHttpStatusCode?.ToString("D") ?? "";
    }

    public string EventType => "CATALOG_SEARCHED";

    public Dictionary<string, string> ToDictionary()
    {
        return new Dictionary<string, string>
        {
            ["result"] = status.GetCaption(),
            ["duration"] = requestDuration.ToString(),
            ["reason"] = errorMessage,
            ["error_types"] = errorHttpStatusCode
        };
    }
}

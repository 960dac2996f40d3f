/*
 * Builds a colon-joined key from application, service and endpoint ids, parses such keys back into
 * their parts, and passes load results to the supplied callback.
 */
using System;
using System.Linq;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources.Catalog;

public record CatalogApiConsumer(
    ApiSourceIdentifier ApiSourceIdentifier,
    string ApplicationId,
    string ServiceName,
    string EndpointId,
    MostRecentVersionLoaded MostRecentVersionLoaded) : IApiConsumer
{
    /// <summary>
    /// Only the service name is percent-encoded, so a colon inside it becomes %3A and the key still
    /// splits into three parts; app, "a:b", ep gives "app:a%3Ab:ep".
    /// </summary>
    public string ApiIdentifier => $"{ApplicationId}:{Escape(ServiceName)}:{EndpointId}";

    public void SetMostRecentVersion(Result<LoadApiResult> loadApiResult)
    {
        MostRecentVersionLoaded(loadApiResult);
    }

    public static bool TryGetEndpointDetails(string apiIdentifier, out (string ApplicationId, string ServiceName, string EndpointId) result)
    {
        result = default;

        var split = apiIdentifier.Split(':');
        // This fails when the application or endpoint id itself contains a colon, or when any part
        // is empty.
        if (split.Length != 3 || split.Any(string.IsNullOrEmpty))
        {
            return false;
        }

        result = (split[0], Unescape(split[1]), split[2]);
        return true;
    }

    private static string Escape(string input) => Uri.EscapeDataString(input);

    private static string Unescape(string input) => Uri.UnescapeDataString(input);
}

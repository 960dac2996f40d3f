/*
 * Treats a document as primary only when its "isPrimary" property reads as true. A missing or
 * false value counts as not primary.
 */
using System.Text.Json;
using Zenranix.Modeler.IntegrationOverview;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;

namespace Zenranix.Modeler.Integration.ODataServices.Consume;

internal static class DocumentExtensions
{
    public static bool IsPrimary(this Document document)
    {
        return document.AdditionalProperties.GetOrNull("isPrimary")?.GetBooleanOrDefault() == true;
    }
}

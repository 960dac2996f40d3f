/*
 * Builds the HTML details text for an API result: an encoded description, an optional contact line
 * with an icon, comma-separated tags and an optional catalog link, joined with a blank line
 * between sections.
 */
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;
using Zenranix.BusinessEvents.SyviNor.Util;
using System.Net;

namespace Zenranix.BusinessEvents.SyviNor.IntegrationOverview;

internal class DetailsHelper(HtmlHelper htmlHelper)
{
    public const string USER = "user.png";
    public const string EXTERNAL_LINK = "external-link.png";

    public string GetDetails(IApi api)
    {
        // Truncation runs before encoding, so the 200 limit counts raw characters, and entities
        // such as &amp; can make the output longer.
        var description = WebUtility.HtmlEncode(api.Description.TruncateWithEllipsis(200));

        string contact = api.Contact() is string c and not "" ? $"{htmlHelper.Image("user.png", "Contact")} {WebUtility.HtmlEncode(c)}" : "";

        var formattedTags = string.Join(", ", api.Tags().Select(t => WebUtility.HtmlEncode(t)));

        // The link appears only for an absolute http or https URL; a relative path such as
        // "/apis/1" or an ftp URL leaves this section empty.
        var catalogUrl = api.CatalogUrl() is string url and not ""
                        && Uri.TryCreate(url, UriKind.Absolute, out var catalogUri)
                        && (catalogUri.Scheme == Uri.UriSchemeHttp || catalogUri.Scheme == Uri.UriSchemeHttps)
                        ? $"<a target=\"_blank\" rel=\"external noreferrer\" href=\"{WebUtility.HtmlEncode(url)}\">View in Catalog {htmlHelper.Image("external-link.png", "External link")}</a>"
                        : "";

        IEnumerable<string> sections = [description, contact, formattedTags, catalogUrl];
        return string.Join(Environment.NewLine + Environment.NewLine,
            sections.Select(p => p.DefaultIfEmpty()).WhereNotNull());
    }
}

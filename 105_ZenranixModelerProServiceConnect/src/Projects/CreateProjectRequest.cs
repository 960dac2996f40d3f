/*
 * Request body for creating a project; each property is written under a snake_case key from the
 * private JsonNames constants, so a Name of "Demo" serializes as "name": "Demo". An optional
 * nested template object carries a template id and a download address, next to the flag that
 * enables it.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Sprintr.Api;
using Newtonsoft.Json;
namespace Zenranix.Modeler.ProServiceConnector.Projects;

public class CreateProjectRequest
{
    [JsonProperty(JsonNames.NAME)]
    public string? Name { get; set; }

    [JsonProperty(JsonNames.SUMMARY)]
    public string? Summary { get; set; }
    
    [JsonProperty(JsonNames.IMAGE)]
    public string? Image { get; set; }

    /// <summary>
    /// Written in whatever form the serializer settings give this enum, because no converter is
    /// attached here.
    /// </summary>
    [JsonProperty(JsonNames.REPOSITORY_TYPE)]
    public RepositoryType RepositoryType { get; set; }

    [JsonProperty(JsonNames.USE_APP_TEMPLATE)]
    public bool UseAppTemplate { get; set; }
    
    [JsonProperty(JsonNames.APP_TEMPLATE)]
    public ApplicationTemplate? AppTemplate { get; set; }

    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Serializable class")]
    public class ApplicationTemplate
    {
        [JsonProperty(JsonNames.TEMPLATE_ID)]
        public string? TemplateId { get; set; }
        
        [JsonProperty(JsonNames.TEMPLATE_DOWNLOAD_URL)]
        public string? TemplateDownloadUrl { get; set; }
    }

    /// <summary>
    /// Keeps the wire key names in one place; changing a value here renames that field on the wire.
    /// </summary>
    private static class JsonNames
    {
        public const string TEMPLATE_ID = "template_id";
        public const string TEMPLATE_DOWNLOAD_URL = "template_download_url";
        public const string NAME = "name";
        public const string SUMMARY = "summary";
        public const string IMAGE = "image";
        public const string REPOSITORY_TYPE = "repository_type";
        public const string USE_APP_TEMPLATE = "use_app_template";
        public const string APP_TEMPLATE = "app_template";
    }
}

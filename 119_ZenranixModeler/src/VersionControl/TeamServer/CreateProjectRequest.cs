/*
 * Request body for creating a Team Server project, serialized with Newtonsoft.Json under the
 * snake_case names kept in the private constant table. The nested ApplicationTemplate holds a
 * template ID and a download URL, and is written under app_template next to the use_app_template
 * flag.
 */
using Zenranix.Modeler.Sprintr.Api;
using Newtonsoft.Json;

namespace Zenranix.Modeler.VersionControl.TeamServer;

/// <summary>
/// Describes the properties of a Team Server project to be created.
/// </summary>
public class CreateProjectRequest
{
    [JsonProperty(JsonNames.NAME)]
    public string Name { get; set; }

    [JsonProperty(JsonNames.SUMMARY)]
    public string Summary { get; set; }

    [JsonProperty(JsonNames.IMAGE)]
    public string Image { get; set; }

    [JsonProperty(JsonNames.REPOSITORY_TYPE)]
    public RepositoryType RepositoryType { get; set; }

    [JsonProperty(JsonNames.USE_APP_TEMPLATE)]
    public bool UseAppTemplate { get; set; }

    /// <summary>
    /// Set independently of UseAppTemplate; nothing in this class keeps the flag and the template
    /// consistent.
    /// </summary>
    [JsonProperty(JsonNames.APP_TEMPLATE)]
    public ApplicationTemplate AppTemplate { get; set; }
    
    public class ApplicationTemplate
    {
        [JsonProperty(JsonNames.TEMPLATE_ID)]
        public string TemplateId { get; set; }

        [JsonProperty(JsonNames.TEMPLATE_DOWNLOAD_URL)]
        public string TemplateDownloadUrl { get; set; }
    }

    /// <summary>
    /// Only this class's attributes use these names, so changing a value changes the serialized
    /// field name.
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

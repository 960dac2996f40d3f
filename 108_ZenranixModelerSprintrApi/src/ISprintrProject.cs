/*
 * Describes a read-only project record, including the repository kind it uses; the nullable server
 * location and deployment URL may be absent.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel;

namespace Zenranix.Modeler.Sprintr.Api
{
    public interface ISprintrProject
    {
        string Name { get; }
        string ProjectID { get; }
        string Base64Image { get; }
        string? TeamServerLocation { get; }
        bool ExternalTeamServer { get; }
        string? DeploymentUrl { get; }
        RepositoryType RepositoryType { get; }
        bool IsPrivateZenranixPlatform { get; }
    }

    /// <summary>
    /// StringEnumConverter writes Svn or Git to JSON by member name rather than number, so renaming
    /// a member changes the serialized form.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum RepositoryType
    {
        [Description("SVN")]
        Svn,

        [Description("Git")]
        Git
    }
}

/*
 * Defines the metadata kept with a revision, the JSON names it uses, and a shared empty instance.
 * The JsonProperty attributes name each member's key through a JsonNames constant.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zenranix.Modeler.VersionControl.Api.RevisionMetadata
{
    public interface IRevisionMetadata
    {
        [JsonProperty(JsonNames.BRANCH_NAME)]
        string BranchName { get; }

        [JsonProperty(JsonNames.MODELER_VERSION)]
        string ModelerVersion { get; }

        [JsonProperty(JsonNames.MODEL_CHANGES)]
        List<ModelChange> ModelChanges { get; }

        [JsonProperty(JsonNames.RELATED_STORIES)]
        List<RelatedStory> RelatedStories { get; }

        [JsonProperty(JsonNames.SOLUTION_VERSION)]
        string SolutionVersion { get; }

        [JsonProperty(JsonNames.MPR_FORMAT_VERSION)]
        string MprFormatVersion { get; }

        /// <summary>
        /// True for a commit made by the web modeler, which records no model changes of its own.
        /// </summary>
        [JsonProperty(JsonNames.IS_WEB_MODELER_COMMIT)]
        bool IsWebModelerCommit { get; }

        bool HasModelerVersion { get; }
    }

    /// <summary>
    /// The shared empty metadata and its placeholder text (net48 holds no static members in an
    /// interface, so they live beside it).
    /// </summary>
    public static class RevisionMetadataDefaults
    {
        public const string UNKNOWN = "(unknown)";

        /// <summary>
        /// One instance serves every caller. It holds no state, and as a record with no fields, any
        /// two instances would compare equal.
        /// </summary>
        public static readonly IRevisionMetadata Empty = new EmptyMetadata();

        private record EmptyMetadata : IRevisionMetadata
        {
            /// <summary>
            /// Branch name and Modeler version read as the placeholder text, while the solution and
            /// MPR format versions are empty strings.
            /// </summary>
            public string BranchName => UNKNOWN;

            public string ModelerVersion => UNKNOWN;

            /// <summary>
            /// Each read returns a new empty list, so items added to it are not kept.
            /// </summary>
            public List<ModelChange> ModelChanges => new List<ModelChange>();

            public List<RelatedStory> RelatedStories => new List<RelatedStory>();

            public bool HasModelerVersion => false;

            public string SolutionVersion => string.Empty;

            public string MprFormatVersion => string.Empty;

            public bool IsWebModelerCommit => false;
        }
    }

    public static class JsonNames
    {
        public const string BRANCH_NAME = "BranchName";

        public const string MODELER_VERSION = "ModelerVersion";

        public const string MODEL_CHANGES = "ModelChanges";

        public const string RELATED_STORIES = "RelatedStories";

        public const string SOLUTION_VERSION = "SolutionVersion";

        public const string MPR_FORMAT_VERSION = "MPRFormatVersion";

        /// <summary>
        /// These strings are the JSON keys. The web modeler key is camelCase and the MPR key spells
        /// MPR in capitals, unlike the property names.
        /// </summary>
        public const string IS_WEB_MODELER_COMMIT = "isWebModelerCommit";
    }
}

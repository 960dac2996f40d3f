/*
 * Holds per-revision metadata and converts it to and from JSON. The fields are branch name,
 * modeler version, model changes, related stories and a web-modeler commit flag. The public
 * constructors build fresh metadata with empty lists and null-free strings. Deserialization goes
 * through the internal JSON constructor, which assigns values exactly as read.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;

namespace Zenranix.Modeler.VersionControl
{
    public class RevisionMetadata : IRevisionMetadata
    {
        private static class JsonNames
        {
            /// <summary>
            /// The first two keys come from nameof, so they match the property names. The
            /// web-commit key is camel-cased and differs from its property name.
            /// </summary>
            public const string BRANCH_NAME = nameof(BranchName);
            public const string MODELER_VERSION = nameof(ModelerVersion);
            public const string MODEL_CHANGES = "ModelChanges";
            public const string RELATED_STORIES = "RelatedStories";
            public const string IS_WEB_MODELER_COMMIT = "isWebModelerCommit";
        }

        private const string UNKNOWN_VERSION_NAME = "(unknown)";
        [JsonProperty(JsonNames.BRANCH_NAME)]
        public string BranchName { get; }

        [JsonProperty(JsonNames.MODELER_VERSION)]
        public string ModelerVersion { get; }

        [JsonProperty(JsonNames.MODEL_CHANGES)]
        public List<ModelChange> ModelChanges { get; }

        [JsonProperty(JsonNames.RELATED_STORIES)]
        public List<RelatedStory> RelatedStories { get; }

        [JsonProperty(JsonNames.IS_WEB_MODELER_COMMIT)]
        public bool IsWebModelerCommit { get; }

        /// <summary>
        /// This older form of the metadata records no solution or project-file format version:
        /// both read as empty.
        /// </summary>
        [JsonProperty("SolutionVersion")]
        public string SolutionVersion { get; } = string.Empty;

        [JsonProperty("MPRFormatVersion")]
        public string MprFormatVersion { get; } = string.Empty;

        /// <summary>
        /// False for null, empty, or "(unknown)" in any letter case. For example, "(UNKNOWN)" also
        /// counts as no version.
        /// </summary>
        public bool HasModelerVersion => !string.IsNullOrEmpty(ModelerVersion) &&
                                        !ModelerVersion.Equals(UNKNOWN_VERSION_NAME,
                                            StringComparison.OrdinalIgnoreCase);

        public RevisionMetadata(string modelerVersion) : this(modelerVersion, string.Empty)
        {
        }
        public RevisionMetadata(string modelerVersion, string branchName)
        {
            // Null inputs become empty strings, so HasModelerVersion and comparisons never see
            // null from these constructors.
            this.BranchName = branchName ?? string.Empty;
            this.ModelerVersion = modelerVersion ?? string.Empty;
            this.ModelChanges = new List<ModelChange>();
            this.RelatedStories = new List<RelatedStory>();
            this.IsWebModelerCommit = false;
        }

        /// <summary>
        /// Values are assigned without normalization. A key absent from the JSON arrives as
        /// Json.NET's default for that parameter: null for strings and lists, false for the bool.
        /// </summary>
        [JsonConstructor]
        internal RevisionMetadata([JsonProperty(JsonNames.BRANCH_NAME)] string branchName, [JsonProperty(JsonNames.MODELER_VERSION)] string modelerVersion, [JsonProperty(JsonNames.MODEL_CHANGES)] List<ModelChange> modelChanges, [JsonProperty(JsonNames.RELATED_STORIES)] List<RelatedStory> relatedStories, [JsonProperty(JsonNames.IS_WEB_MODELER_COMMIT)] bool isWebModelerCommit)
        {
            BranchName = branchName;
            ModelerVersion = modelerVersion;
            ModelChanges = modelChanges;
            RelatedStories = relatedStories;
            IsWebModelerCommit = isWebModelerCommit;
        }

        public static RevisionMetadata FromJson(string json)
        {
            return JsonConvert.DeserializeObject<RevisionMetadata>(json);
        }

        public string ToJson()
        {
            // Uses the JsonProperty names, so output read back through FromJson maps to the same
            // properties.
            return JsonConvert.SerializeObject(this);
        }
    }
}

/*
 * Immutable record of a revision's metadata, built either from current project values with empty
 * change and story lists or by JSON deserialization through the annotated constructor.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Newtonsoft.Json;

namespace Zenranix.Modeler.VersionControl.Git.RevisionMetadata
{
    internal class RevisionMetadata : IRevisionMetadata
    {
        /// <summary>
        /// The argument order differs from the JSON constructor, which takes the branch name first;
        /// this constructor forwards them in that order.
        /// </summary>
        public RevisionMetadata(string modelerVersion, string branchName, string solutionVersion, string mprFormatVersion)
            : this(branchName, modelerVersion, new List<ModelChange>(), new List<RelatedStory>(), solutionVersion, mprFormatVersion)
        {
        }

        /// <summary>
        /// Json property names bind each parameter; the four strings become empty when null, while
        /// the two lists are stored exactly as passed and the commit flag is false unless supplied.
        /// </summary>
        [JsonConstructor]
        internal RevisionMetadata(
            [JsonProperty("BranchName")]string branchName, 
            [JsonProperty("ModelerVersion")]string modelerVersion,
            [JsonProperty("ModelChanges")]List<ModelChange> modelChanges,
            [JsonProperty("RelatedStories")]List<RelatedStory> relatedStories,
            [JsonProperty("SolutionVersion")]string solutionVersion,
            [JsonProperty("MPRFormatVersion")]string mprFormatVersion,
            [JsonProperty(JsonNames.IS_WEB_MODELER_COMMIT)]bool isWebModelerCommit = false)
        {
            BranchName = branchName ?? string.Empty;
            ModelerVersion = modelerVersion ?? string.Empty;
            SolutionVersion = solutionVersion ?? string.Empty;
            MprFormatVersion = mprFormatVersion ?? string.Empty;

            ModelChanges = modelChanges;
            RelatedStories = relatedStories;
            IsWebModelerCommit = isWebModelerCommit;
        }

        public string BranchName { get; }
        public string ModelerVersion { get; }
        public List<ModelChange> ModelChanges { get; }
        public List<RelatedStory> RelatedStories { get; }
        public string SolutionVersion { get; }
        public string MprFormatVersion { get; }
        public bool IsWebModelerCommit { get; }

        /// <summary>
        /// False for an empty version or for the text (unknown) in any letter case, for example
        /// (UNKNOWN); any other non-empty value counts as present.
        /// </summary>
        public bool HasModelerVersion => !string.IsNullOrEmpty(ModelerVersion) &&
                                         !ModelerVersion.Equals("(unknown)", StringComparison.OrdinalIgnoreCase);
    }
}

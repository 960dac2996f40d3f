/*
 * Metadata attached to a revision: branch name, modeler version, model changes and related
 * stories, plus flags and a ToJson text form.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl
{
    public interface IRevisionMetadata
    {
        string BranchName { get; }

        string ModelerVersion { get; }

        string ToJson();

        List<ModelChange> ModelChanges { get; }

        List<RelatedStory> RelatedStories { get; }

        bool IsWebModelerCommit { get; }

        bool HasModelerVersion { get; }
    }
}

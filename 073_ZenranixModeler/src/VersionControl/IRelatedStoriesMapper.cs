/*
 * An internal mapper that returns the RelatedStory entries for a project as an enumerable.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;

namespace Zenranix.Modeler.VersionControl
{
    internal interface IRelatedStoriesMapper
    {
        IEnumerable<RelatedStory> GetRelatedStories(IProject project);
    }
}

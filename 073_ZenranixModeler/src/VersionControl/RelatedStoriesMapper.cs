/*
 * Maps the stories that the project's sprint has marked NodeChecked to RelatedStory records,
 * carrying each story's ID as a string and its title.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;

namespace Zenranix.Modeler.VersionControl
{
	[Service]
	class RelatedStoriesMapper : IRelatedStoriesMapper
	{
		public IEnumerable<RelatedStory> GetRelatedStories(IProject project) => project.Sprint.GetAllStories().FindAll(s=>s.NodeChecked).ConvertAll(s => new RelatedStory() { ID = s.ID.ToString(), Title = s.Title });
	}
}

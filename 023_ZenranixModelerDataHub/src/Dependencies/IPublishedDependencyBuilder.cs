/*
 * Builds the published dependencies of a project. The interface carries the RegisterAll attribute.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataHub.Dependencies
{
	[RegisterAll]
	public interface IPublishedDependencyBuilder
	{
		IEnumerable<PublishedDependency> Build(IProject project);
	}
}

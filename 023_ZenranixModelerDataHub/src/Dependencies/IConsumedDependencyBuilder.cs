/*
 * Builds the consumed dependencies found in a project. The interface carries the RegisterAll
 * attribute.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.DataHub.Dependencies
{
	[RegisterAll]
	public interface IConsumedDependencyBuilder
	{
		IEnumerable<ConsumedDependency> Build(IProject project);
	}
}

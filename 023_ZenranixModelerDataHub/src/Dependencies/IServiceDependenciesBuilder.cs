/*
 * Builds a single ServiceDependencies result for the given project.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.DataHub.Dependencies
{
	public interface IServiceDependenciesBuilder
	{
		ServiceDependencies Build(IProject project);
	}
}

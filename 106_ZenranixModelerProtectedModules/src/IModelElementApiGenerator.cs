using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules
{
	/// <summary>
	/// Copies the API part of one kind of model element from the implementation module into the API
	/// module; every implementation takes part in generating an API module.
	/// </summary>
	[RegisterAll]
	public interface IModelElementApiGenerator
	{
		void Generate(Module sourceModule, Module targetModule);
	}
}

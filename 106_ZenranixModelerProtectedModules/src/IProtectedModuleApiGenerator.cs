using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.ProtectedModules
{
	/// <summary>
	/// Generates the API module (what other modules may use) of a protected module's implementation.
	/// </summary>
	public interface IProtectedModuleApiGenerator
	{
		Module GenerateApi(Module implementationModule);
	}
}

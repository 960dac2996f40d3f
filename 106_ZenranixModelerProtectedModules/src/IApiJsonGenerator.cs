using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.ProtectedModules
{
	/// <summary>
	/// Writes a module's public API as JSON.
	/// </summary>
	public interface IApiJsonGenerator
	{
		string Generate(Module module);
	}
}

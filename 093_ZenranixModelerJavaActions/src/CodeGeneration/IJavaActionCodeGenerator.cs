using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
	/// <summary>
	/// Writes the Java source file of each Java action, keeping its hand-written code.
	/// </summary>
	public interface IJavaActionCodeGenerator : IActionCodeGenerator<IJavaAction>
	{
	}
}

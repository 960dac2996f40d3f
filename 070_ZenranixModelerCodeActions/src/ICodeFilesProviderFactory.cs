using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// Marks a factory of code files providers; the code files managers get every registered one
	/// and pick the kind they handle.
	/// </summary>
	[RegisterAll]
	public interface ICodeFilesProviderFactory
	{
	}
}

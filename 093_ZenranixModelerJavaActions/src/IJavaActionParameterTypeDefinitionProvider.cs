using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	/// <summary>
	/// Supplies the parameter types a Java action parameter can have.
	/// </summary>
	[RegisterAll]
	public interface IJavaActionParameterTypeDefinitionProvider : IParameterTypeDefinitionProvider
	{
	}
}

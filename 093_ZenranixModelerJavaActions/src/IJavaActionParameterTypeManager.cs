using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.JavaActions
{
	/// <summary>
	/// The parameter type manager for Java actions.
	/// </summary>
	public interface IJavaActionParameterTypeManager : CodeActions.IParameterTypeManager
	{
	}
}

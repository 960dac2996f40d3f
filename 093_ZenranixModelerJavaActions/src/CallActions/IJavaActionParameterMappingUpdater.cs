using Zenranix.Modeler.CodeActions.CallActions;

namespace Zenranix.Modeler.JavaActions.CallActions
{
	/// <summary>
	/// Brings the parameter mappings of Java action calls in line with the called action's
	/// parameters.
	/// </summary>
	public interface IJavaActionParameterMappingUpdater : ICodeActionParameterMappingUpdater<JavaAction, JavaActionParameter, JavaActionParameterMapping>
	{
	}
}

using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.JavaScriptActions
{
	/// <summary>
	/// The parameter types JavaScript action parameters can have.
	/// </summary>
	public interface IJavaScriptActionParameterTypeManager : IParameterTypeManager
	{
	}
}

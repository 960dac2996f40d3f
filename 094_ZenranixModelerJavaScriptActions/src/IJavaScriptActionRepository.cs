using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.JavaScriptActions
{
	/// <summary>
	/// The JavaScript actions of a project.
	/// </summary>
	public interface IJavaScriptActionRepository : ICodeActionRepository<IJavaScriptAction>
	{
	}
}

using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.JavaActions
{
	/// <summary>
	/// The Java actions of one project.
	/// </summary>
	public interface IJavaActionRepository : ICodeActionRepository<IJavaAction>
	{
	}
}

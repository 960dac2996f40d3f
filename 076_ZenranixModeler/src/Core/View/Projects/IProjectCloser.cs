/*
 * Closes the project and is told whether the application itself is closing.
 */
using Zenranix.Modeler.Core.View.MainForms;

namespace Zenranix.Modeler.Core.View.Projects
{
	public interface IProjectCloser
	{
		bool CloseProject(bool applicationIsClosing);
	}
}

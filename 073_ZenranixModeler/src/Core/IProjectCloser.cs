/*
 * Closes the project and reports the outcome as a bool.
 */
namespace Zenranix.Modeler.Core
{
	public interface IProjectCloser
	{
		bool CloseProject(bool applicationIsClosing);
	}
}

/*
 * Declares one method that builds a working-copy string from a project.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
	public interface IWorkingCopyApi
	{
		string GetWorkingCopyJson(IProject project);
	}
}

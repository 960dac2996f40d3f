/*
 * UI entry point that runs an update for a given project.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	public interface ICheckWidgeterUI
	{
		void Update(IProject project);
	}
}

/*
 * Exports a project's native app, with a flag for updating the running project.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Native.Export
{
	public interface INativeAppExporter
	{
		void Export(IProject project, bool updateRunningProject);
	}
}

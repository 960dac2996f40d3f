/*
 * UI entry point that runs a widget update for a given project.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	public interface IWidgetUpdaterUI
	{
    void Update(IProject project);
	}
}

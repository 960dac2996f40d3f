/*
 * Exports a theme module, taking the IModule to export.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Themes
{
	public interface IThemeModuleExporter
	{
		void ExportThemeModule(IModule module);
	}
}

/*
 * Returns the ui_module icon for the module whose name matches the theme module name in the web UI
 * settings. Every other module gets null.
 */
using System.Drawing;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Themes
{
	[Service]
	internal class ThemeModuleIconRenderer : ICustomModuleIconRenderer
	{
		/// <summary>
		/// The icon is loaded once and shared by all calls.
		/// </summary>
		private static readonly Image themeModuleIcon = Properties.Resources.ui_module;

		public Image GetCustomIcon(IModule module)
		{
			if (module.Name != ProjectUtil.GetWebUIPart(module.GetProject().Settings).ThemeModuleName)
			{
				return null;
			}
			return themeModuleIcon;
		}
	}
}

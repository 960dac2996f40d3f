/*
 * Offers an "export as reusable component" menu entry for a module, but only when the
 * EnableReusableComponentsOption was specified.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Controls.Menus;
using System.Windows.Forms;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
	[Service]
	internal class ExportReusableComponentMenuItemProvider : IExportModuleMenuItemProvider
	{
		private readonly IExplorerOperations explorerOperations;
		private readonly IOptionProvider optionProvider;

		public int Weight => 2;

		public ExportReusableComponentMenuItemProvider(IExplorerOperations explorerOperations, IOptionProvider optionProvider)
		{
			this.explorerOperations = explorerOperations;
			this.optionProvider = optionProvider;
		}

		public ActionMenuItemModel GetMenuItem(IModule module)
		{
			// A null result means that no menu item is shown.
			if (!optionProvider.Options.IsOptionSpecified<EnableReusableComponentsOption>())
				return null;

			// The lambda captures the module, so the export runs when the item is clicked, not
			// when the menu is built.
			return new ActionMenuItemModel("Export as reusable component…", () => explorerOperations.ExportReusableComponent(module));
		}
	}
}

/*
 * Adds one item to the Dev top-level menu, which opens a DataHub service drop-down test dialog
 * through the injected dialog manager.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Test;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	[Service]
	internal class IntegrationDevMenuItemProvider : IMenuItemsProvider
	{
		private readonly IDialogManager dialogManager;

		public IntegrationDevMenuItemProvider(IDialogManager dialogManager)
		{
			this.dialogManager = dialogManager;
		}

		public IEnumerable<IMenuItemViewModel> GetMenuItems()
		{
			// The item has no keyboard shortcut, and a new dialog is created on every click.
			yield return new MenuItemViewModel(TopLevelMenu.Dev, 13, "DataHubServiceDropDown with UIFramework", () => this.dialogManager.ShowEtoDialog(new DataHubServiceDropDownTestDialog()), true, Eto.Forms.Keys.None);
		}
	}
}

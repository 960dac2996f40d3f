/*
 * Contributes a Help-menu item that opens a window showing WebView status, and offers it only when
 * running on Windows.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DevMode;

[Service]
internal class WebViewDebuggingMenuProvider : IMenuItemsProvider
{
    private IDialogManager dialogManager;

    public WebViewDebuggingMenuProvider(IDialogManager dialogManager)
    {
        this.dialogManager = dialogManager;
    }

    public IEnumerable<IMenuItemViewModel> GetMenuItems()
    {
        // On any other system the sequence is empty, so no menu item appears.
        if (!OperatingSystem.IsWindows())
            yield break;

        yield return new MenuItemViewModel(
            TopLevelMenu.Help,
            1.5,
            Localizations.I18n("Show WebView Status"),
            () =>
            {
                // Each click creates a fresh status window and shows it through the dialog
                // manager.
                dialogManager.ShowEtoDialog(new WebViewStatusWindow());
            });
    }
}

/*
 * Adds the About item to the Help menu, flagged as the special About item. Each click builds a new
 * About view model from the three injected services and shows it modally over the application's
 * main form.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.InfoWindow
{
    /// <summary>
    /// Supplies Help &gt; About, the main menu's About item: it shows the About window over the main window.
    /// </summary>
    [Service]
    internal class AboutMenuItemsProvider : IMenuItemsProvider
    {
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IUrlOpener urlOpener;
        private readonly IDialogs dialogs;

        public AboutMenuItemsProvider(IModelerVersionProvider modelerVersionProvider, IUrlOpener urlOpener, IDialogs dialogs)
        {
            this.modelerVersionProvider = modelerVersionProvider;
            this.urlOpener = urlOpener;
            this.dialogs = dialogs;
        }

        public IEnumerable<IMenuItemViewModel> GetMenuItems()
        {
            yield return new MenuItemViewModel(TopLevelMenu.Help, 100, "&About".I18n(),
                () => InfoWindowProvider.ShowModal(new AboutWindowViewModel(modelerVersionProvider, urlOpener, dialogs), Application.Instance.MainForm),
                SpecialMenuItem.About);
        }
    }
}

/*
 * Adapts an extension's tab description to the host window's tab model. The wrapper copies Icon
 * and Title at construction and again on every property change of the extension's tab. Its content
 * is a vertical panel that mirrors the tab's control collection.
 */
using Eto.Forms;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Extension.Interactive.Tab;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Zenranix.Modeler.Extension.Loader.Tab
{
    class ExtensionTabViewModel : Zenranix.Modeler.Core.View.MainWindow.TabViewModel
    {
        public ExtensionTabViewModel(TabViewModel tab)
        {
            var extensionTabView = new ExtensionTabView(tab.Controls);
            this.Content = extensionTabView;
            this.CopyProperties(tab);
            tab.PropertyChanged += (_, __) =>
            {
                this.CopyProperties(tab);
            };
        }

        private void CopyProperties(TabViewModel tab)
        {
            this.Icon = tab.Icon;
            this.Title = tab.Title;
        }

        #region Internal Classes

        private class ExtensionTabView : Panel, IDockableWindowContent
        {
            public ExtensionTabView(ObservableCollection<StackLayoutItem> controls)
            {
                var mainLayout = new StackLayout
                {
                    Style = "ToolWindowStyle",
                    Orientation = Orientation.Vertical,
                    HorizontalContentAlignment = HorizontalAlignment.Stretch
                };

                ListUtil.AddRange(mainLayout.Items, controls);

                this.Content = mainLayout;

                // Any change to the collection rebuilds the whole layout by clearing all items and
                // re-adding the current controls, so the displayed order always follows the
                // collection.
                controls.CollectionChanged += (_, __) =>
                {
                    mainLayout.Items.Clear();
                    ListUtil.AddRange(mainLayout.Items, controls);
                };
            }
        }
        #endregion
    }
}

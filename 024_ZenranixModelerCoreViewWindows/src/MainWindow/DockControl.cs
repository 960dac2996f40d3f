/*
 * Hosts the docking site in WPF and connects it to a dock view model through events. Init
 * subscribes to the view model's layout and editor requests. The first layout pass that finds tool
 * items does three things: it selects one tool window per default position, records that
 * arrangement as the default layout, and hides all tool windows. Layouts are saved and loaded as
 * strings by one serializer configured with behavior All. Closing of editor windows is routed to
 * the view model, which can veto it, and activation and context-menu events become view model
 * notifications and a trimmed menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Core.View.Windows.MainWindow
{
    /// <summary>
    /// Interaction logic for DockControl.xaml
    /// </summary>
    public partial class DockControl
    {
        public DockControl(IDockControlViewModel dockControlViewModel)
        {
            this.dockControlViewModel = dockControlViewModel;

            InitializeComponent();

            // The serializer is configured once and reused for every save, load and reset, so all
            // layout strings share one format.
            siteLayoutSerializer = new DockSiteLayoutSerializer { SerializationBehavior = DockSiteSerializationBehavior.All };
        }

        private readonly IDockControlViewModel dockControlViewModel;
        private readonly DockSiteLayoutSerializer siteLayoutSerializer;
        /// <summary>
        /// Set once by OnLayoutInitialized and read by ResetLayout, including when ResetLayout runs
        /// as LoadLayout's fallback.
        /// </summary>
        private string defaultLayout;
        /// <summary>
        /// Last view model reported by OnWindowActivated, so that repeats of it can be ignored; it
        /// starts null, so a first activation whose DataContext is not a dockable view model is
        /// ignored too.
        /// </summary>
        private IDockableWindowViewModel previousDockableWindowViewModel;

        /// <summary>
        /// Call once after construction; each further call would subscribe every handler again and
        /// duplicate the notifications.
        /// </summary>
        public void Init()
        {
            dockControlViewModel.RequestLoadLayout += LoadLayout;
            dockControlViewModel.RequestSaveLayout += GetCurrentLayout;
            dockControlViewModel.RequestResetLayout += ResetLayout;

            dockControlViewModel.RequestOpenTabbedEditorViewModels += GetOpenTabbedEditorViewModels;

            LayoutUpdated += OnLayoutInitialized;

            DataContext = dockControlViewModel;
        }

        private void OnLayoutInitialized(object sender, EventArgs e)
        {
            // Layout passes that happen before tool items are supplied return here and leave the
            // handler attached for a later pass.
            if (DockSite.ToolItemsSource == null)
                return;

            // Set initially selected tool window
            var toolWindowViewModels = dockControlViewModel.ToolWindowViewModels;
            foreach (var toolWindowViewModel in toolWindowViewModels)
            {
                // The lowest Order per DefaultPosition wins: with Left windows ordered 2 and 5 and
                // a Right window ordered 3, the Left window with 2 and the Right window with 3 are
                // selected; windows sharing the lowest order in one position are all selected.
                var first = toolWindowViewModels
                    .Where(p => p.DefaultPosition == toolWindowViewModel.DefaultPosition)
                    .Min(p => p.Order);
                toolWindowViewModel.IsSelected = toolWindowViewModel.Order == first;
            }

            // Store and apply default layout
            defaultLayout = GetCurrentLayout();
            // The snapshot is taken while the tool windows are still shown, so ResetLayout brings
            // them back rather than the hidden state.
            dockControlViewModel.HideAllToolWindows();

            // LayoutUpdated fires on every layout pass; unsubscribing makes the selection and the
            // snapshot happen only once.
            LayoutUpdated -= OnLayoutInitialized;
        }

        private void LoadLayout(string layout)
        {
            // Detached while a layout is applied, so windows that the load closes are not passed
            // to OnTabbedEditorsClosing, which could cancel them; it is reattached after either
            // the load or the reset fallback.
            DockSite.WindowsClosing -= OnWindowsClosing;
            try
            {
                siteLayoutSerializer.LoadFromString(layout, DockSite);
            }
            catch
            {
                // Wrongly serialized layout with {Type}Skin elements can't be deserialized to the current version
                // Fallback: reset layout.
                ResetLayout();
            }
            DockSite.WindowsClosing += OnWindowsClosing;
        }

        private string GetCurrentLayout()
        {
            return siteLayoutSerializer.SaveToString(DockSite);
        }

        private void ResetLayout()
        {
            siteLayoutSerializer.LoadFromString(defaultLayout, DockSite);
        }

        private IEnumerable<ITabbedEditorViewModel> GetOpenTabbedEditorViewModels()
        {
            // Runs through Eto's Invoke, and ToList materializes the list inside the invoked call,
            // so the dock site is read entirely there. Ascending LastActiveDateTime puts the least
            // recently active editor first, and windows whose DataContext is not a tabbed editor
            // are dropped.
            return Eto.Forms.Application.Instance.Invoke(() =>
            {
                // Make sure we get TabbedEditorViewModels in a consistent order
                var docWindowDataContexts = DockSite.DocumentWindows
                    .OrderBy(window => window.LastActiveDateTime)
                    .Select(window => window.DataContext)
                    .OfType<ITabbedEditorViewModel>()
                    .ToList();
                return docWindowDataContexts;
            });
        }

        private void OnWindowActivated(object sender, DockingWindowEventArgs e)
        {
            // Null when the window's DataContext is not a dockable window view model;
            // RaiseActiveControlChanged then receives null.
            var newWindowViewModel = e.Window.DataContext as IDockableWindowViewModel;

            // Ignore spurious event from lost focus when docking/undocking tool window
            // Also ignore the event when the window view model does not change as this messes up the use of the
            // MRU window order. Previous windows could come first even when a second window was clicked on.
            // Only inform about tabbed editors bing activated after that first to make sure all tool windows have been
            // updated by the WindowActivated event.
            if (newWindowViewModel == previousDockableWindowViewModel) return;
            if (newWindowViewModel is ITabbedEditorViewModel) dockControlViewModel.RaiseActiveTabbedEditorChanged();
            dockControlViewModel.RaiseActiveControlChanged(newWindowViewModel?.Content);
            previousDockableWindowViewModel = newWindowViewModel;
        }

        private void OnWindowsClosing(object sender, DockingWindowsEventArgs e)
        {
            var closingDocumentViewModels = e.Windows
                .Select(w => w.DataContext)
                .OfType<ITabbedEditorViewModel>()
                .ToList();

            // Closing only non-editor windows never asks the view model and never cancels.
            if (!closingDocumentViewModels.Any()) return;

            // The view model returns true to allow the close; false cancels it for the whole batch
            // of windows.
            e.Cancel = !dockControlViewModel.OnTabbedEditorsClosing(closingDocumentViewModels);
        }

        private void OnWindowsClosed(object sender, DockingWindowsEventArgs e)
        {
            var closingDocumentWindows = e.Windows.Where(window => window is DocumentWindow).ToList();
            // Chosen before the view model is notified: the most recently active document window
            // not being closed. For documents activated in the order A, B, C, closing C activates
            // B.
            var windowToActivate = DockSite.DocumentWindows.OrderByDescending(window => window.LastActiveDateTime)
                .FirstOrDefault(w => !closingDocumentWindows.Contains(w));
            
            var closingDocumentViewModels = closingDocumentWindows
                .Select(w => w.DataContext)
                .OfType<ITabbedEditorViewModel>()
                .ToList();

            // Nothing is activated unless at least one closing document window has a tabbed editor
            // view model.
            if (!closingDocumentViewModels.Any()) return;

            dockControlViewModel.OnTabbedEditorsClosed(closingDocumentViewModels);

            windowToActivate?.Activate();
        }

        /// <summary>
        /// Menu kinds whose default menu is replaced; DockTabRemote matches neither branch below,
        /// so its menu is cleared and given a null ItemsSource.
        /// </summary>
        private static readonly List<DockingMenuKind> overrideMenuList = new List<DockingMenuKind>
            {
                DockingMenuKind.DocumentWindow,
                DockingMenuKind.TabStripItem,
                DockingMenuKind.DockTabRemote
            };

        private void OnDockSiteMenuOpening(object sender, DockingMenuEventArgs e)
        {
            bool IsOverrideContextMenu() => overrideMenuList.Contains(e.Kind);

            MenuItem GetMenuItemWithLabel(string menuItemName, string headerLabel)
            {
                var menuItem = FindMenuItem(menuItemName);
                menuItem.Header = headerLabel;
                return menuItem;
            }

            MenuItem FindMenuItem(string menuItemName) =>
                e.Menu.Items.OfType<MenuItem>().First(item => item.Name == menuItemName);

            // The local functions above only run after this check, so they can rely on e.Menu;
            // FindMenuItem throws if no item has the requested name.
            if (e?.Menu == null || !IsOverrideContextMenu()) return;

            List<System.Windows.Controls.Control> newItems = null;
            if (e.Kind == DockingMenuKind.TabStripItem)
            {
                newItems = new List<System.Windows.Controls.Control>
                {
                    GetMenuItemWithLabel("MakeFloatingWindowMenuItem", "Float"),
                    GetMenuItemWithLabel("MakeDockedWindowMenuItem", "Dock"),
                    new Separator(),
                    GetMenuItemWithLabel("CloseWindowMenuItem", "Close")
                };
            }

            if (e.Kind == DockingMenuKind.DocumentWindow)
            {
                newItems = new List<System.Windows.Controls.Control>
                {
                    GetMenuItemWithLabel("CloseWindowMenuItem", "Close"),
                    GetMenuItemWithLabel("CloseOthersMenuItem", "Close All But This"),
                    GetMenuItemWithLabel("CloseAllDocumentsMenuItem", "Close All")
                };
            }

            // The existing items are found and relabelled before Clear so they can be reused, and
            // Items must be empty before ItemsSource is assigned, which WPF's ItemsControl
            // enforces by throwing.
            e.Menu.Items.Clear();
            e.Menu.ItemsSource = newItems;
        }
    }
}

/*
 * Hosts the docking site and exchanges layouts with the view model as strings: the view model
 * requests load, save and reset, and the serializer applies them to DockSite. On first load it
 * selects one tool window per default position, saves that arrangement as the reset layout, then
 * hides all tool windows. Window activations and tabbed-editor closings become view-model
 * notifications, and the view model may veto a closing. Init must run once after construction.
 */
using System.Linq;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;

namespace Zenranix.Modeler.Core.View.Windows
{
    public partial class DockControl
    {
        private readonly IDockControlViewModel dockControlViewModel;
        /// <summary>
        /// Saves the whole site and loads document windows lazily when a layout is restored.
        /// </summary>
        private readonly DockSiteLayoutSerializer siteLayoutSerializer;
        /// <summary>
        /// Null until OnLoaded sets it; ResetLayout reloads it.
        /// </summary>
        private string defaultLayout;
        private IDockableWindowViewModel previousDockableWindowViewModel;

        public DockControl(IDockControlViewModel dockControlViewModel)
        {
            this.dockControlViewModel = dockControlViewModel;
            InitializeComponent();
            siteLayoutSerializer = new DockSiteLayoutSerializer
            {
                SerializationBehavior = DockSiteSerializationBehavior.All,
                DocumentWindowDeserializationBehavior = DockingWindowDeserializationBehavior.LazyLoad
            };
        }

        public void Init()
        {
            dockControlViewModel.RequestLoadLayout += LoadLayout;
            dockControlViewModel.RequestSaveLayout += GetCurrentLayout;
            dockControlViewModel.RequestResetLayout += ResetLayout;
            Loaded += OnLoaded;
            DataContext = dockControlViewModel;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            foreach (var toolWindow in dockControlViewModel.ToolWindowViewModels)
            {
                // Throws if two tool windows share an Id.
                var toolWindowViewModel = dockControlViewModel.ToolWindowViewModels.Single(p => p.Id == toolWindow.Id);
                // For example, with Left windows of Order 2 and 5, only the Order 2 one is
                // selected; equal minimums select both.
                var smallestOrderInPlace = dockControlViewModel.ToolWindowViewModels.Where(p => p.DefaultPosition == toolWindowViewModel.DefaultPosition).Min(p => p.Order);
                toolWindow.IsSelected = toolWindowViewModel.Order == smallestOrderInPlace;
            }

            // Taken before hiding, so a reset restores the tool windows with this selection.
            defaultLayout = GetCurrentLayout();
            dockControlViewModel.HideAllToolWindows();
        }

        private void LoadLayout(string layout)
        {
            // Detached so that windows the serializer closes while applying a layout do not reach
            // OnTabbedEditorsClosing.
            DockSite.WindowsClosing -= OnWindowsClosing;

            try
            {
                siteLayoutSerializer.LoadFromString(layout, DockSite);
            }
            catch
            {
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

        private void OnWindowActivated(object sender, DockingWindowEventArgs e)
        {
            // Holds the newly activated window's view model, or null. If it matches the last one,
            // including the initial null, nothing is raised.
            var previousDockableWindowViewModel = e.Window.DataContext as IDockableWindowViewModel;
            if (ReferenceEquals(previousDockableWindowViewModel, this.previousDockableWindowViewModel))
            {
                return;
            }

            if (previousDockableWindowViewModel is ITabbedEditorViewModel)
            {
                dockControlViewModel.RaiseActiveTabbedEditorChanged();
            }

            // Passes null when the content is not an IDockableWindowContent.
            dockControlViewModel.RaiseActiveControlChanged(e.Window.Content as IDockableWindowContent);
            this.previousDockableWindowViewModel = previousDockableWindowViewModel;
        }

        private void OnWindowsClosing(object sender, ActiproSoftware.Windows.Controls.Docking.DockingWindowsEventArgs e)
        {
            var itemList = e.Windows.Select(w => w.DataContext).OfType<ITabbedEditorViewModel>().ToList();
            if (!itemList.Any())
            {
                return;
            }

            // True cancels the closing; batches with no tabbed editor leave Cancel untouched.
            e.Cancel = dockControlViewModel.OnTabbedEditorsClosing(itemList);
        }

        private void OnWindowsClosed(object sender, DockingWindowsEventArgs e)
        {
            var itemList = e.Windows.Select(w => w.DataContext).OfType<ITabbedEditorViewModel>().ToList();
            if (!itemList.Any())
            {
                return;
            }
            dockControlViewModel.OnTabbedEditorsClosed(itemList);
        }
    }
}

// Stub of Actipro's WPF docking controls (not served): a dock site that keeps its windows in
// plain collections and raises the events the parts subscribe to; it lays nothing out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.actiprosoftware.com/winfx/xaml/docking", "ActiproSoftware.Windows.Controls.Docking")]
[assembly: XmlnsDefinition("http://schemas.actiprosoftware.com/winfx/xaml/shared", "ActiproSoftware.Windows.Controls")]

namespace ActiproSoftware.Windows.Controls
{
    /// <summary>A side of a dock host.</summary>
    public enum Side
    {
        Left,
        Top,
        Right,
        Bottom
    }
}

namespace ActiproSoftware.Windows.Controls.Docking
{
    /// <summary>A window docked in a <see cref="DockSite"/>: a tool window or a document window.</summary>
    public abstract class DockingWindow : ContentControl
    {
        public bool IsSelected { get; set; }

        public DateTime LastActiveDateTime { get; private set; }

        public DockSite DockSite { get; internal set; }

        /// <summary>Marks the window as the active one and tells its dock site.</summary>
        public void Activate()
        {
            LastActiveDateTime = DateTime.Now;
            IsSelected = true;
            DockSite?.RaiseWindowActivated(this);
        }
    }

    public class DocumentWindow : DockingWindow
    {
    }

    public class ToolWindow : DockingWindow
    {
    }

    public class DockingWindowEventArgs : RoutedEventArgs
    {
        public DockingWindowEventArgs(DockingWindow window)
        {
            Window = window;
        }

        public DockingWindow Window { get; }
    }

    public class DockingWindowsEventArgs : RoutedEventArgs
    {
        public DockingWindowsEventArgs(IList<DockingWindow> windows)
        {
            Windows = new ReadOnlyCollection<DockingWindow>(windows);
        }

        public ReadOnlyCollection<DockingWindow> Windows { get; }

        public bool Cancel { get; set; }
    }

    public enum DockingMenuKind
    {
        DocumentWindow,
        ToolWindow,
        TabStripItem,
        DockTabRemote,
        OptionsButton
    }

    public class DockingMenuEventArgs : RoutedEventArgs
    {
        public DockingMenuEventArgs(DockingMenuKind kind, ContextMenu menu)
        {
            Kind = kind;
            Menu = menu;
        }

        public DockingMenuKind Kind { get; }

        public ContextMenu Menu { get; }
    }

    /// <summary>
    /// The dock site: its document and tool windows, the items sources they are made from, and the
    /// activation, closing and menu events.
    /// </summary>
    public class DockSite : Control
    {
        public IEnumerable DocumentItemsSource { get; set; }

        public IEnumerable ToolItemsSource { get; set; }

        public ObservableCollection<DocumentWindow> DocumentWindows { get; } = new ObservableCollection<DocumentWindow>();

        public ObservableCollection<ToolWindow> ToolWindows { get; } = new ObservableCollection<ToolWindow>();

        public event EventHandler<DockingWindowEventArgs> WindowActivated;

        public event EventHandler<DockingWindowsEventArgs> WindowsClosing;

        public event EventHandler<DockingWindowsEventArgs> WindowsClosed;

        public event EventHandler<DockingMenuEventArgs> MenuOpening;

        internal void RaiseWindowActivated(DockingWindow window)
        {
            WindowActivated?.Invoke(this, new DockingWindowEventArgs(window));
        }

        /// <summary>Closes the given windows unless a WindowsClosing handler cancels.</summary>
        public bool CloseWindows(IList<DockingWindow> windows)
        {
            var closing = new DockingWindowsEventArgs(windows);
            WindowsClosing?.Invoke(this, closing);
            if (closing.Cancel)
                return false;

            foreach (var window in windows)
            {
                if (window is DocumentWindow document) DocumentWindows.Remove(document);
                if (window is ToolWindow tool) ToolWindows.Remove(tool);
            }

            WindowsClosed?.Invoke(this, new DockingWindowsEventArgs(windows));
            return true;
        }

        public void RaiseMenuOpening(DockingMenuKind kind, ContextMenu menu)
        {
            MenuOpening?.Invoke(this, new DockingMenuEventArgs(kind, menu));
        }
    }

    /// <summary>The window switcher (Ctrl+Tab) of a dock site.</summary>
    public class StandardSwitcher : Control
    {
        private DockingWindow selectedWindow;

        public DockingWindow SelectedWindow
        {
            get => selectedWindow;
            set
            {
                var oldValue = selectedWindow;
                selectedWindow = value;
                if (oldValue != value) OnSelectedWindowChanged(oldValue, value);
            }
        }

        protected virtual void OnSelectedWindowChanged(DockingWindow oldValue, DockingWindow newValue)
        {
        }
    }
}

namespace ActiproSoftware.Windows.Controls.Docking.Serialization
{
    public enum DockSiteSerializationBehavior
    {
        All,
        ToolWindowsOnly
    }

    /// <summary>
    /// Saves and loads a dock site's layout as a string; this stand-in's layout lists the
    /// selected state of the site's windows in order.
    /// </summary>
    public class DockSiteLayoutSerializer
    {
        public DockSiteSerializationBehavior SerializationBehavior { get; set; }

        public string SaveToString(DockSite dockSite)
        {
            var states = new List<string>();
            foreach (var window in dockSite.ToolWindows) states.Add(window.IsSelected ? "1" : "0");
            return string.Join(",", states);
        }

        public void LoadFromString(string layout, DockSite dockSite)
        {
            var states = (layout ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (var i = 0; i < states.Length && i < dockSite.ToolWindows.Count; i++)
                dockSite.ToolWindows[i].IsSelected = states[i] == "1";
        }
    }
}

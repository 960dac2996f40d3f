/*
 * WPF handler for the Eto-based tree control that adds tree-specific keyboard and mouse behaviour,
 * scroll access and a classic expander button style. Presses and releases are inspected in
 * PreviewMouseDown and PreviewMouseUp, which walk up from the element under the pointer to decide
 * whether a clickable part was hit. If none was, the event is reported through WhitespaceMouseDown
 * or WhitespaceMouseUp and marked handled. Bubbling mouse events and double clicks are swallowed,
 * and HandleMouseDown resets Handled after Eto's base handling. The scroll members reach the
 * ScrollViewer by walking into the control's visual tree.
 */
using System;
using Eto;
using Eto.Forms;
using Eto.Wpf;
using Eto.Wpf.Forms;
using Eto.Wpf.Forms.Controls;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Utility.Gui;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Eto.Wpf.Forms.Cells;
using Eto.Wpf.CustomControls.TreeGridView;

namespace Zenranix.Modeler.Controls.Windows.Tree
{
    [PlatformHandler(typeof(TreeControlBase.ITreeControlBaseHandler))]
    public class TreeControlBaseHandler : TreeGridViewHandler, TreeControlBase.ITreeControlBaseHandler
    {
        /// <summary>
        /// Raised with the Eto widget as sender, only for presses and releases that
        /// IsMouseOnClickableControl does not attribute to a scrollbar, tree item, toggle button,
        /// check box, HandledEtoLabel or column header.
        /// </summary>
        public event EventHandler<Eto.Forms.MouseEventArgs>? WhitespaceMouseDown;
        public event EventHandler<Eto.Forms.MouseEventArgs>? WhitespaceMouseUp;

        /// <summary>
        /// Assumes the control's first visual child has the ScrollViewer as its own first child. If
        /// the visual tree is not built yet, GetChild throws; with a different structure the cast
        /// yields null and the scroll members below fail.
        /// </summary>
        private ScrollViewer ScrollViewer =>
            VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(Control, 0), 0) as ScrollViewer;

        public TreeControlBaseHandler() : base()
        {
            // Once makes the whole tree a single tab stop, so Tab moves past it instead of
            // stepping through its cells.
            KeyboardNavigation.SetTabNavigation(Control, KeyboardNavigationMode.Once);
            BindKeyboardEventHandlers();
            BindMouseEventHandlers();
        }

        private void BindKeyboardEventHandlers()
        {
            Control.PreviewKeyDown += (s, e) =>
            {
                // Left and Right are forwarded to Eto's KeyDown callback and marked handled in the
                // preview phase, so the grid's own Left/Right handling never receives them. All
                // other keys pass through unchanged.
                if (e.Key == Key.Left || e.Key == Key.Right)
                {
                    Callback.OnKeyDown(Widget, e.ToEto(KeyEventType.KeyDown));
                    e.Handled = true;
                }
            };
        }

        protected override System.Windows.Size DefaultSize => new System.Windows.Size(0, 0);
        
        private void BindMouseEventHandlers()
        {
            Control.PreviewMouseDown += (s, e) =>
            {
                // Subtree capture is taken only when nothing already holds capture, so the
                // matching mouse up still reaches this control if the button is released outside
                // it. Focus is taken before the clickable check, so every press focuses the tree.
                if (System.Windows.Input.Mouse.Captured == null)
                {
                    System.Windows.Input.Mouse.Capture(Control, CaptureMode.SubTree);
                }
                Control.Focus();

                if (IsMouseOnClickableControl())
                {
                    return;
                }
                
                // Only whitespace presses reach this point. Marking them handled stops rows, cells
                // and later handlers from reacting to them.
                WhitespaceMouseDown?.Invoke(Widget, e.ToEto((IInputElement)s, MouseButtonState.Pressed));
                e.Handled = true;
            };
            Control.PreviewMouseUp += (s, e) =>
            {
                // Capture is released first on every mouse up, whether or not a clickable part was
                // hit, to pair with the capture taken on press.
                Control.ReleaseMouseCapture();
                if (IsMouseOnClickableControl())
                {
                    return;
                }

                WhitespaceMouseUp?.Invoke(Widget, e.ToEto((IInputElement)s, MouseButtonState.Released));
                e.Handled = true;
            };
            
            // Prevent expand/collapsing nodes with double click
            Control.MouseDoubleClick += (s, e) => e.Handled = true;
            // Bubbling MouseUp and MouseDown are also marked handled, so they stop at the tree
            // control.
            Control.MouseUp += (s, e) => e.Handled = true;
            Control.MouseDown += (s, e) => e.Handled = true;
        }
        
        protected override void HandleMouseDown(object? sender, MouseButtonEventArgs e)
        {
            base.HandleMouseDown(sender, e);
            
            // Negate Eto's handling of the mouse events. This is needed because some TreeControls allow drag and drop
            // in whitespace (e.g. the root microflow node), and we still want to allow this, as handled in
            // the PreviewMouse events of the Control
            e.Handled = false;
        }

        private static bool IsMouseOnClickableControl()
        {
            // Mouse.DirectlyOver can be a content element such as a text run, which is not a
            // Visual. Logical parents are followed until a Visual is found, because
            // VisualTreeHelper.GetParent accepts only visuals.
            DependencyObject? objectUnderMouse = System.Windows.Input.Mouse.DirectlyOver as DependencyObject;
            while (objectUnderMouse != null && !(objectUnderMouse is Visual))
            {
                objectUnderMouse = (objectUnderMouse as FrameworkContentElement)?.Parent;
            }

            // Climbs visual parents until it reaches a recognised part, the EtoDataGrid itself, or
            // null. Stopping at the grid or at null makes the result false, meaning whitespace;
            // for example, a press on empty grid area climbs straight to the EtoDataGrid.
            while (objectUnderMouse is Visual
                   && !IsMouseOnScrollbar(objectUnderMouse)
                   && !IsTreeItem(objectUnderMouse)
                   && !IsMouseOnToggleButton(objectUnderMouse)
                   && !IsMouseOnCheckBox(objectUnderMouse)
                   && !IsMouseOnHeader(objectUnderMouse)
                   && !IsMouseOnHandledEtoLabel(objectUnderMouse)
                   && !(objectUnderMouse is EtoDataGrid))
            {
                objectUnderMouse = VisualTreeHelper.GetParent(objectUnderMouse);
            }

            // IsMouseOnTreeItem stands in for IsTreeItem here because it also focuses the row's
            // cell. A true result lets the press continue to normal handling.
            return IsMouseOnScrollbar(objectUnderMouse) || IsMouseOnTreeItem(objectUnderMouse) ||
                   IsMouseOnToggleButton(objectUnderMouse) || IsMouseOnCheckBox(objectUnderMouse) || 
                   IsMouseOnHandledEtoLabel(objectUnderMouse) || IsMouseOnHeader(objectUnderMouse);
        }

        private static bool IsTreeItem(DependencyObject? objectUnderMouse)
        {
            return objectUnderMouse is DefaultTreeColumnHandler.TreeItemControl or SelectableTreeColumnBorder;
        }

        private static bool IsMouseOnToggleButton(DependencyObject? objectUnderMouse)
        {
            return objectUnderMouse is TreeToggleButton;
        }

        private static bool IsMouseOnCheckBox(DependencyObject? objectUnderMouse)
        {
            return objectUnderMouse is System.Windows.Controls.CheckBox;
        }

        private static bool IsMouseOnHandledEtoLabel(DependencyObject? objectUnderMouse)
        {
            return objectUnderMouse is Buttons.HandledEtoLabel;
        }

        private static bool IsMouseOnHeader(DependencyObject? objectUnderMouse)
        {
            return objectUnderMouse is DataGridColumnHeader;
        }

        private static bool IsMouseOnTreeItem(DependencyObject? objectUnderMouse)
        {
            if (IsTreeItem(objectUnderMouse))
            {
                // This ensures trigger to focus the row is also called when the label is selected (which propagates the
                // mouse event)
                ((((FrameworkElement)objectUnderMouse!).Parent as FrameworkElement)?.Parent as DataGridCell)?.Focus();
                return true;
            }

            return false;
        }

        private static bool IsMouseOnScrollbar(DependencyObject? objectUnderMouse)
        {
            return objectUnderMouse is System.Windows.Controls.Primitives.ScrollBar;
        }

        public void UpdateContentLayout()
        {
            Control.Columns.ForEach(column =>
            {
                // Only Auto and SizeToCells columns change, and each call swaps them: Auto becomes
                // SizeToCells, and SizeToCells becomes Auto. Assigning a new length makes the grid
                // size those columns again, so two calls restore the original types. Star and
                // pixel widths are left alone.
                if (column.Width.IsAuto || column.Width.IsSizeToCells)
                {
                    column.Width = new DataGridLength(1, column.Width.IsAuto
                        ? DataGridLengthUnitType.SizeToCells
                        : DataGridLengthUnitType.Auto);
                }
            });
        }

        public override FrameworkElement SetupCell(IGridColumnHandler column, FrameworkElement? defaultContent,
            DataGridCell? cell)
        {
            // Builds a new ResourceDictionary from a XAML resource in another assembly each time
            // it is called, so every qualifying cell loads the dictionary again.
            ResourceDictionary GetWpfResourceDictionary(string name)
            {
                return new ResourceDictionary
                {
                    Source = new Uri("/Zenranix.Modeler.UIFramework.Windows;component/WpfStyles/" + name + ".xaml",
                        UriKind.RelativeOrAbsolute),
                };
            }
            // Anything other than a DockPanel whose first child is a TreeToggleButton returns
            // defaultContent instead of what the base built.
            if (base.SetupCell(column, defaultContent, cell) is not DockPanel dockPanel)
            {
                return defaultContent;
            }

            if (dockPanel.Children.Count == 0)
            {
                return defaultContent;
            }
            
            if (dockPanel.Children[0] is not TreeToggleButton treeToggleButton)
            {
                return defaultContent;
            }
            
            ResourceDictionary classicResources = GetWpfResourceDictionary("ClassicTreeToggleButtonStyle");
            // Only the toggle button's style changes; the rest of the dock panel is returned as
            // the base built it.
            treeToggleButton.Style = (System.Windows.Style)classicResources["ClassicTreeToggleButtonStyle"];

            return dockPanel;
        }

        // Kept as set; this handler draws no level indicators, indentation changes or root backgrounds of its own.
        public bool ShowLevelIndicators { get; set; }
        public bool ReduceFirstLevelIndentation { get; set; }
        public bool IncreaseFirstLevelIndentation { get; set; }
        public bool AlternateRootNodeBackgroundColor { get; set; }

        /// <summary>
        /// Called once the columns are added; this handler puts no adorners on the grid.
        /// </summary>
        public void SetupAdorners()
        {
        }

        public double VerticalScrollPosition
        {
            // Each access walks the visual tree again through ScrollViewer, so this property and
            // LineUp and LineDown all need the control's visual tree to be built.
            get => ScrollViewer.VerticalOffset;
            set => ScrollViewer.ScrollToVerticalOffset(value);
        }

        public void LineUp()
        {
            ScrollViewer.LineUp();
        }

        public void LineDown()
        {
            ScrollViewer.LineDown();
        }
    }
}

/*
 * Sets up WPF-level theming for Eto controls at startup. Init merges the ComboBox XAML dictionary
 * into the application resources and publishes font sizes to Theming.Styling. It then freezes the
 * shared brushes and registers style handlers through Eto.Style.Add. Handlers registered with a
 * null name act as the default for their control type; named handlers act only on controls given
 * that style name. Each handler reaches the native WPF element through ToNative, ControlObject or
 * the control's Handler, then sets a Style, a template or individual properties. Many styles come
 * from XAML files located by name through GetWpfResourceDictionary, and work that needs the built
 * visual tree waits for Load, LoadComplete or Loaded.
 */
using Eto.Drawing;
using Eto.Forms;
using Eto.Wpf;
using Eto.Wpf.Forms.Cells;
using Eto.Wpf.Forms.Controls;
using Eto.Wpf.Forms.Menu;
using Zenranix.Modeler.Controls.Containers;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.Controls.Windows.DropDowns;
using Zenranix.Modeler.Theming;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Binding = System.Windows.Data.Binding;
using Brush = System.Windows.Media.Brush;
using Button = Eto.Forms.Button;
using ComboBox = Eto.Forms.ComboBox;
using Control = System.Windows.Controls.Control;
using DataGrid = System.Windows.Controls.DataGrid;
using DataGridCell = System.Windows.Controls.DataGridCell;
using Expander = Eto.Forms.Expander;
using GridView = Eto.Forms.GridView;
using GroupBox = Eto.Forms.GroupBox;
using Image = System.Windows.Controls.Image;
using Label = Eto.Forms.Label;
using Panel = Eto.Forms.Panel;
using TextTrimming = System.Windows.TextTrimming;
using PasswordBox = Eto.Forms.PasswordBox;
using RadioButton = Eto.Forms.RadioButton;
using TextAlignment = Eto.Forms.TextAlignment;
using TextBox = Eto.Forms.TextBox;
using VerticalAlignment = Eto.Forms.VerticalAlignment;
using Window = Eto.Forms.Window;

namespace Zenranix.Modeler.UIFramework.Windows {
    /// <summary>
    /// This is the only place where Eto theming mechanism should be used - otherwise the app would be too heavily coupled with the Eto framework.
    /// </summary>
    [Zenranix.Modeler.Theming.StylesInitializer]
    public static class Styling {
        #region Colors

        /// <summary>
        /// These brushes are converted from ColorScheme once, when the class is initialized, and
        /// are shared by every style built below. FreezeBrushes freezes the first ten of them
        /// during Init, before any style setter captures them.
        /// </summary>
        private static readonly Brush transparentBrush = ((Eto.Drawing.Color) ColorScheme.Background.Transparent).ToWpfBrush();
        private static readonly Brush highlightBrush = ((Eto.Drawing.Color) ColorScheme.Background.Highlight).ToWpfBrush();
        private static readonly Brush inactiveHighlightBrush = ((Eto.Drawing.Color) ColorScheme.Background.InactiveHighlight).ToWpfBrush();
        private static readonly Brush defaultTextBrush = ((Eto.Drawing.Color) ColorScheme.Text.Primary).ToWpfBrush();
        private static readonly Brush linkBrush = ((Eto.Drawing.Color) ColorScheme.Text.Link).ToWpfBrush();
        private static readonly Brush highlightTextBrush = ((Eto.Drawing.Color) ColorScheme.Text.Light).ToWpfBrush();
        private static readonly Brush disabledBrush = ((Eto.Drawing.Color) ColorScheme.Background.Disabled).ToWpfBrush();
        private static readonly Brush lightBackgroundBrush = ((Eto.Drawing.Color) ColorScheme.Background.Light).ToWpfBrush();
        private static readonly Brush defaultBorderBrush = ((Eto.Drawing.Color) ColorScheme.Border.Default).ToWpfBrush();
        private static readonly Brush buttonBorderBrush = ((Eto.Drawing.Color) ColorScheme.Border.Button).ToWpfBrush();
        private static readonly Brush toolbarButtonHighlightBorderBrush = ((Eto.Drawing.Color) ColorScheme.Border.ToolbarButtonHighlight).ToWpfBrush();

        #endregion

        #region Sizes and margins
        /// <summary>
        /// Font size given to WPF windows; Init swaps in LEGACY_FONT_SIZE when
        /// Theming.Styling.UseLegacyStyles is true, so legacy mode uses 11 instead of 12.
        /// </summary>
        private const double DEFAULT_FONT_SIZE = 12;
        private const double LEGACY_FONT_SIZE = 11;
        /// <summary>
        /// Upper bound, in device-independent units, for icon width and height inside buttons
        /// styled by ApplyIconButtonCellStyle.
        /// </summary>
        private const double ICON_MAX_SIZE = 16;
        /// <summary>
        /// These three label sizes are not used directly here; Init copies them into
        /// Theming.Styling so other code can read them.
        /// </summary>
        private const float LABEL_BODY_FONT_SIZE = 9;
        private const float LABEL_HEADING_FONT_SIZE = 13.5f;
        private const float LABEL_TITLE_FONT_SIZE = 18;
        #endregion
        #region Native methods

        /// <summary>
        /// Win32 index for the window style bits and the system-menu bit within them; clearing
        /// WS_SYSMENU removes the title-bar system menu and its caption buttons, including close.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x00080000;

        /// <summary>
        /// Reads the current style bits so that SetWindowLong can write them back with one bit
        /// removed; both are used only by the NonClosableWindowStyle handler.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        #endregion

        /// <summary>
        /// Must run before controls that use these style names are styled. The brushes are frozen
        /// before any registration, and the ComboBox dictionary is merged before controls look it
        /// up.
        /// </summary>
        public static void Init() {
            InitResourceDictionaries();

            // Published so that non-WPF code can size labels without depending on this assembly.
            Theming.Styling.LabelBodyFontSize = LABEL_BODY_FONT_SIZE;
            Theming.Styling.LabelHeadingFontSize = LABEL_HEADING_FONT_SIZE;
            Theming.Styling.LabelTitleFontSize = LABEL_TITLE_FONT_SIZE;

            // In legacy mode ControlMarginScaleFactor is left at whatever value Theming.Styling
            // already holds.
            if (!Theming.Styling.UseLegacyStyles) {
                Theming.Styling.ControlMarginScaleFactor = 1.1f;
            }

            // Captured by the window style lambdas below, so every window styled later gets the
            // size chosen here, for example 11 in legacy mode.
            var defaultFontSize = Theming.Styling.UseLegacyStyles ? LEGACY_FONT_SIZE : DEFAULT_FONT_SIZE;

            // Frozen brushes are read-only, can be shared across threads and skip change
            // notification. This call has to come before the style setters below reference them.
            FreezeBrushes();

            // Workaround for bug in Eto: https://github.com/picoe/Eto/issues/1916
            ApplyWpfStyle<Expander>();

            // Default style for all Eto windows. Windows whose handler is an HwndFormHandler are
            // skipped, so only the remaining windows receive the font size.
            Eto.Style.Add<Window>(
                null,
                etoWindow => {
                    if (etoWindow.Handler is Eto.Wpf.Forms.HwndFormHandler) {
                        return;
                    }

                    etoWindow.ToNative().FontSize = defaultFontSize;
                });

            Eto.Style.Add<Window>(
                "NonClosableWindowStyle",
                etoWindow => {
                    // Windows with this style get the font size as well, because a named style is
                    // applied in place of the default one.
                    var wpfElement = etoWindow.ToNative();
                    wpfElement.FontSize = defaultFontSize;

                    // The window handle exists only after the WPF window has been shown, so
                    // removing the system menu waits until Loaded. The cast throws if the sender
                    // is not a WPF Window.
                    wpfElement.Loaded += (sender, e) => {
                        var hwnd = new WindowInteropHelper(sender as System.Windows.Window ?? throw new InvalidOperationException()).Handle;
                        // Masking with the complement clears only WS_SYSMENU and keeps every other
                        // style bit as it was.
                        SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
                    };

                    wpfElement.KeyDown += (sender, args) => {
                        // While Alt is held, WPF reports F4 in SystemKey rather than Key, which is
                        // why Alt+F4 and Escape are tested on different properties.
                        if ((args.SystemKey == Key.F4 && System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Alt) || args.Key == Key.Escape) {
                            // Don't allow closing the window
                            args.Handled = true;
                        }
                    };
                });

            // Default for every Eto Button: a border style that highlights the default button,
            // then padding recomputed on Load, because Image and Text may only be set after this
            // style has run.
            Eto.Style.Add<Button>(
                null,
                etoButton => {
                    var eto = (EtoButton) etoButton.ToNative(false);
                    eto.Style = CreateDefaultButtonStyle();
                    etoButton.Load += (sender, _) => LoadStyleIfNot((Button) sender);

                    // Workaround for issue in 9.0: some buttons got different paddings, the reason of issue is not clear,
                    // probably something conflicting.
                    void LoadStyleIfNot(Button _etoButton) {
                        var wpfButton = (EtoButton) etoButton.ToNative(false);
                        // Worked padding: text only gives Thickness(6,1,6,1); icon only gives
                        // (1,1,1,1); icon plus text gives (1,1,6,1).
                        var left = _etoButton.Image == null ? 6 : 1; // single text button needs some more padding to look balanced
                        var right = string.IsNullOrEmpty(_etoButton.Text) ? 1 : 6; // single icon button needs some more padding to look balanced
                        wpfButton.Padding = new System.Windows.Thickness(left, 1, right, 1);
                    }
                });

            // Square 24x24 button with no left border. The other three sides keep a 1-unit border
            // on top of the default button style.
            Eto.Style.Add<Button>(
                "SplitButtonMenuStyle",
                etoButton => {
                    etoButton.Width = 24;
                    etoButton.Height = 24;
                    var wpfStyle = CreateDefaultButtonStyle();
                    wpfStyle.Setters.Add(new Setter(Control.BorderThicknessProperty, new Thickness(0.0, 1, 1, 1)));
                    etoButton.ToNative(false).Style = wpfStyle;
                });

            // Only fixes the size; the default button style still applies through the null-named
            // registration.
            Eto.Style.Add<Button>(
                "HelpButtonStyle",
                etoButton => {
                    etoButton.Width = 24;
                    etoButton.Height = 24;
                });

            // Loads WpfStyles/GroupBox.xaml and applies its "GroupBoxStyle" entry; NumericStepper
            // follows the same naming rule.
            ApplyWpfStyle<GroupBox>();

            ApplyWpfStyle<NumericStepper>();

            // Named grid style; ApplyGridViewStyle also wires column sizing, sort indicators and
            // focus handling.
            Eto.Style.Add<GridView>(
                "GridViewStyle",
                ApplyGridViewStyle);

            // The three text-cell styles differ only in wrapping and alignment. Wrapping cells
            // grow in height, while non-wrapping cells trim text with an ellipsis.
            Eto.Style.Add<TextBoxCell>(
                "TextBoxWrapDataGridCellStyle",
                cell => ApplyTextBoxCellStyle(cell, wrap: true));

            Eto.Style.Add<TextBoxCell>(
                "TextBoxNoWrapDataGridCellStyle",
                cell => ApplyTextBoxCellStyle(cell, wrap: false));

            Eto.Style.Add<TextBoxCell>(
                "TextBoxNoWrapTextAlignRightDataGridCellStyle",
                cell => ApplyTextBoxCellStyle(cell, wrap: false, textAlignment: TextAlignment.Right));

            // Resolves to the Label overload of ApplyTextBoxCellStyle, which adds selection-aware
            // foreground colors to the trimming style.
            Eto.Style.Add<Label>(
                "LinkCellTextBoxStyle", ApplyTextBoxCellStyle);

            Eto.Style.Add<LinkButton>(
                "LinkCellLinktyle", ApplyLinkCellStyle);

            // Cells whose handler is not a CheckBoxCellHandler are left untouched.
            Eto.Style.Add<CheckBoxCell>(
                "CheckBoxDataGridCellStyle",
                cell => {
                    if (cell.Handler is not CheckBoxCellHandler handler) {
                        return;
                    }

                    // Hides the checkbox if the underlying data is readonly, this will still work in case readonly status changes while a checkbox is on screen
                    var dataBinding = new Binding { Path = new PropertyPath("IsReadOnly") };
                    var hideCheckBoxOnReadonly = new DataTrigger { Binding = dataBinding, Value = true };
                    hideCheckBoxOnReadonly.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Hidden));

                    var oldWpfStyle = handler.Control.ElementStyle;
                    // A WPF Style cannot be changed once in use, so a new style based on the
                    // existing one is built. This keeps the old setters and adds only the trigger.
                    var wpfStyle = oldWpfStyle != null ? new Style(oldWpfStyle.TargetType, oldWpfStyle) : new Style(); // make new currentWpfStyle
                    wpfStyle.Triggers.Add(hideCheckBoxOnReadonly);
                    handler.Control.ElementStyle = wpfStyle;
                });

            Eto.Style.Add<TreeGridView>(
                null,
                etoGrid => {
                    // Default for every TreeGridView: cells take "DataGridCellStyle" from
                    // WpfStyles/DataGridCell.xaml. The named DataHubServiceTreeStyle later
                    // replaces CellStyle again on Load.
                    if (etoGrid.ToNative(false) is not DataGrid wpfDataGrid) {
                        return;
                    }

                    // Workaround necessary for the description cell to render correctly in the document explorer in 9.0.0
                    var wpfStyle = (Style) GetWpfResourceDictionary(nameof(DataGridCell))[nameof(DataGridCell) + nameof(Style)];
                    wpfDataGrid.CellStyle = wpfStyle;
                });

            // TextArea first gets the shared text style. The padding is then set on the element
            // itself, and a local value overrides any padding setter in that style.
            Eto.Style.Add<TextArea>(
                null,
                textArea => {
                    AddTextControlStyle(textArea);
                    if (textArea.ToNative(false) is System.Windows.Controls.TextBox textBox) {
                        textBox.Padding = new Thickness(3, 4, 0, 3);
                    }
                });

            Eto.Style.Add<TextBox>(null, AddTextControlStyle);

            // The native PasswordBox is wrapped in an EtoBorder, so the style from
            // WpfStyles/PasswordBox.xaml is applied to the inner child.
            Eto.Style.Add<PasswordBox>(
                null,
                etoPasswordBox => {
                    var checkBox = (Eto.Wpf.Forms.EtoBorder) etoPasswordBox.ToNative(false);
                    ApplyWpfStyle((System.Windows.Controls.PasswordBox) checkBox.Child, nameof(PasswordBox));
                });

            // Replaces the whole control template of the WPF MenuItem with "CheckMenuItemTemplate"
            // from WpfStyles/CheckMenuItem.xaml.
            Eto.Style.Add<Zenranix.Modeler.Controls.Menus.ToggleMenuItem>(
                null,
                checkMenuItem => {
                    if (checkMenuItem is not null) {
                        var toggleMenuItem = checkMenuItem;
                        ApplyWpfTemplate(((Eto.WidgetHandler<System.Windows.Controls.MenuItem, Zenranix.Modeler.Controls.Menus.ToggleMenuItem>) toggleMenuItem.Handler).Control, "CheckMenuItem");
                    }
                });

            // The registered name becomes "RadioButtonStyle"; only the margin is changed, with
            // more space on the right to separate buttons in a row.
            Eto.Style.Add<RadioButton>(
                nameof(RadioButton) + "Style",
                etoRadioButton => {
                    if (etoRadioButton.ControlObject is System.Windows.Controls.RadioButton radioButton) {
                        radioButton.Margin = new Thickness(0, 4.5, 10, 1.5);
                    }
                });

            // ComboBox and DropDown both wrap a WPF ComboBox but load different dictionaries:
            // ComboBox.xaml and DropDown.xaml.
            Eto.Style.Add<ComboBox>(null,
                etoComboBox => {
                    if (etoComboBox.ControlObject is System.Windows.Controls.ComboBox comboBox) {
                        ApplyWpfStyle(comboBox, nameof(ComboBox));
                    }
                });

            Eto.Style.Add<DropDown>(null,
                etoComboBox => {
                    if (etoComboBox.ControlObject is System.Windows.Controls.ComboBox comboBox) {
                        ApplyWpfStyle(comboBox, nameof(DropDown));
                    }
                });

            // Uses the WPF type name, so this loads WpfStyles/FlatComboBox.xaml and its
            // "FlatComboBoxStyle" key.
            ApplyWpfStyle<Zenranix.Modeler.Controls.DropDowns.FlatDropDown, FlatComboBox>();

            Eto.Style.Add<Zenranix.Modeler.Controls.Buttons.TemplateButton>(
                "TemplateButtonStyle",
                button => button.ToNative(false).Focusable = true);

            // Text padding of 2 in each direction and no cell borders.
            Eto.Style.Add<TreeGridView>(
                "DataHubServiceTreeStyle",
                treeGridView => StyleTreeGridView(treeGridView, 2, addCellBorder: false));

            Eto.Style.Add<StackLayout>(
                "SearchBoxStyle",
                stackLayout => {
                    // The style's TargetType is EtoBorder, so this assumes the native element of
                    // the StackLayout is an EtoBorder.
                    FrameworkElement wpfLayout = stackLayout.ToNative(false);
                    var focusWithinTrigger = new DataTrigger {
                        Binding = new Binding {
                            Path = new PropertyPath(nameof(FrameworkElement.IsKeyboardFocusWithin)),
                            RelativeSource = RelativeSource.Self
                        },
                        Value = true
                    };
                    // The border switches from defaultBorderBrush to highlightBrush while any
                    // element inside the search box has keyboard focus.
                    focusWithinTrigger.Setters.Add(new Setter(Control.BorderBrushProperty, highlightBrush));
                    var wpfStyle = new Style(typeof(Eto.Wpf.Forms.EtoBorder));
                    wpfStyle.Setters.Add(new Setter(Control.BorderBrushProperty, defaultBorderBrush));
                    wpfStyle.Setters.Add(new Setter(Control.BorderThicknessProperty, new Thickness(1)));
                    wpfStyle.Triggers.Add(focusWithinTrigger);
                    wpfLayout.Style = wpfStyle;
                });


            // Both validation panels share EnsureVisibility, which resets their width every time
            // they become visible.
            Eto.Style.Add<Panel>(
                "ValidationErrorStyle",
                etoPanel => EnsureVisibility(etoPanel));

            Eto.Style.Add<Panel>(
                "ValidationWarningStyle",
                etoPanel => EnsureVisibility(etoPanel));

            Eto.Style.Add<FlatExpander>(
                "DataHubSectionHeaderStyle",
                flatExpander => {
                    // Only the header color changes; body colors keep their defaults.
                    flatExpander.HeaderBackgroundColor = (Eto.Drawing.Color) ColorScheme.Background.ToolWindow;
                });

            Eto.Style.Add<FlatExpander>(
                "DataHubServiceControlStyle",
                flatExpander => {
                    flatExpander.BackgroundColor = (Eto.Drawing.Color) ColorScheme.Background.Light;
                    flatExpander.HeaderBackgroundColor = (Eto.Drawing.Color) ColorScheme.Background.Light;
                    flatExpander.ContentBackgroundColor = (Eto.Drawing.Color) ColorScheme.Background.Light;

                    // Restore vertical scroll bar (Eto workaround)
                    flatExpander.LoadComplete += (_, _) => {
                        // Runs after the expander content has loaded, so the TreeGridView child
                        // can be found, and then waits again for its WPF Loaded so that the
                        // ScrollViewer inside its template exists.
                        flatExpander.FindChild<TreeGridView>(null).ToNative().Loaded += (c, e) => {
                            var scrollViewer = ((Control) c).GetDescendantOfType<ScrollViewer>();
                            if (scrollViewer == null) {
                                return;
                            }

                            // Both scroll bars are disabled, so the tree never scrolls on its own
                            // and the outer container does the scrolling.
                            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                            scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;

                            scrollViewer.PreviewMouseWheel += (sender, e) => {
                                // Marking the preview as handled stops the inner viewer from
                                // consuming the wheel. The copy keeps the device, timestamp and
                                // delta and is raised as a MouseWheel event on the direct parent.
                                e.Handled = true;

                                // Create a duplicate event to route up the parent
                                var parentEvent = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta) {
                                    RoutedEvent = UIElement.MouseWheelEvent,
                                    Source = sender
                                };

                                if (((Control) sender).Parent is UIElement parent) {
                                    parent.RaiseEvent(parentEvent);
                                }
                            };
                        };
                    };

                    // Ensure focus rectangle is drawn within the flat expander contents so dataGridView doesn't
                    // end up with the focus rect drawn around the entire screen (Eto workaround)
                    var wpfFlatExpander = flatExpander.ToNative(false);
                    if (wpfFlatExpander != null) {
                        wpfFlatExpander.PreviewMouseDown += (_, _) => wpfFlatExpander.Focus();
                    }
                });

            // These two styles turn off one scroll axis on the Eto Scrollable's WPF ScrollViewer
            // and leave the other axis unchanged.
            Eto.Style.Add<Scrollable>(
                "ScrollableVerticalOnly",
                scrollable => {
                    var scrollable2 = (System.Windows.Controls.ScrollViewer)((ScrollableHandler)scrollable.Handler).ContentControl;
                    scrollable2.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                });

            Eto.Style.Add<Scrollable>(
                "ScrollableHorizontalOnly",
                scrollable => {
                    var scrollable2 = (System.Windows.Controls.ScrollViewer)((ScrollableHandler)scrollable.Handler).ContentControl;
                    scrollable2.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                });

            // Workaround for tooltips refusing to display when we want them to:
            // https://github.com/picoe/Eto/issues/1528
            // The cleanest way to do this properly would be to _somehow_ set Label.ToolTip to null if its text got
            // trimmed - but there is no event when label-automatically trimming is done by WPF [besides sizeChanged...],
            // and it isn't worth it to start messing with Eto events
            Eto.Style.Add<Label>(
                "DataHubServiceHeaderTitleStyle",
                label => ApplyLabelTrimmingStyle(label));

            // Same trimming as the title style; the label's tooltip is not changed here.
            Eto.Style.Add<Label>(
                "DataHubServiceHeaderInfoStyle",
                label => ApplyLabelTrimmingStyle(label));

            Eto.Style.Add<Panel>("TagStyle", etoPanel => {
                // Only panels whose native element is a WPF Border get the rounded corners.
                if (etoPanel.ToNative(false) is Border border) {
                    border.CornerRadius = new CornerRadius(4);
                }
            });

            Eto.Style.Add<Panel>("FocusablePanelStyle", panel => {
                // Lets the panel receive keyboard focus, for example when it is clicked or tabbed
                // to.
                panel.ToNative(false).Focusable = true;
            });

            // ApplyOpacity replaces the element's whole Style, so these layouts lose any earlier
            // style setters and keep only the opacity.
            Eto.Style.Add<StackLayout>("DataHubServiceSummaryUnsupportedStyle", layout => ApplyOpacity(layout, 0.5));
            Eto.Style.Add<StackLayout>("DataHubTreeColumnUnsupportedStyle", layout => ApplyOpacity(layout, 0.5));

            Eto.Style.Add<ImageView>("DefaultIconOpaqueStyle", imageView => ApplyOpacity(imageView, 1));
            Eto.Style.Add<ImageView>("DefaultIconTransparentStyle", imageView => ApplyOpacity(imageView, 0.5));
            // Buttons with this style lose their visible border and keep icons to 16x16 or
            // smaller.
            Eto.Style.Add<Button>("IconButtonCellStyle", ApplyIconButtonCellStyle);

            // Toolbar and info window styles are registered last, after all other styles.
            InitToolBarControls();
            InitInfoWindow();
        }

        /// <summary>
        /// Builds a new style based on the button's current one, if any. The Image style is added
        /// to its resources under the Image type key, so it acts as an implicit style for images
        /// inside the button.
        /// </summary>
        private static void ApplyIconButtonCellStyle(Button control) {
            var handler = (ButtonHandler) control.Handler;
            var wpfStyle = handler.Control.Style != null ? new Style(handler.Control.Style.TargetType, handler.Control.Style) : new Style();
            wpfStyle.Setters.Add(new Setter(Control.BorderBrushProperty, transparentBrush));
            var imageStyle = new Style(typeof(Image));
            imageStyle.Setters.Add(new Setter(FrameworkElement.MaxHeightProperty, ICON_MAX_SIZE));
            imageStyle.Setters.Add(new Setter(FrameworkElement.MaxWidthProperty, ICON_MAX_SIZE));
            wpfStyle.Resources.Add(typeof(Image), imageStyle);
            handler.Control.Style = wpfStyle;
        }

        /// <summary>
        /// Sets a brand-new Style holding only Opacity, replacing any Style already set on the
        /// element.
        /// </summary>
        private static void ApplyOpacity(Eto.Forms.Control control, double opacity) {
            var wpfControl = control.ToNative(false);
            var style = new Style(typeof(FrameworkElement));
            style.Setters.Add(new Setter(UIElement.OpacityProperty, opacity));
            wpfControl.Style = style;
        }

        #region WPF ResourceDictionaries

        /// <summary>
        /// Merging into Application.Current.Resources makes the ComboBox dictionary's resources
        /// reachable by lookup from any window. It needs a running WPF Application.
        /// </summary>
        private static void InitResourceDictionaries() {
            Collection<ResourceDictionary> mergedDictionaries = System.Windows.Application.Current.Resources.MergedDictionaries;
            ResourceDictionary comboBoxResourceDictionary = GetWpfResourceDictionary("ComboBox");
            mergedDictionaries.Add(comboBoxResourceDictionary);
        }

        /// <summary>
        /// Each call returns a new Style. The trigger binds to the button's own IsDefault, so only
        /// the default button of a window gets highlightBrush as its border; others use
        /// buttonBorderBrush.
        /// </summary>
        private static Style CreateDefaultButtonStyle() {
            var hoverTrigger = new DataTrigger {
                Binding = new Binding {
                    Path = new PropertyPath(nameof(System.Windows.Controls.Button.IsDefault)),
                    RelativeSource = RelativeSource.Self
                },
                Value = true
            };
            hoverTrigger.Setters.Add(new Setter(Control.BorderBrushProperty, highlightBrush));

            return new Style(typeof(ButtonBase)) {
                Setters = {
                    new Setter(Control.BorderBrushProperty, buttonBorderBrush)
                },
                Triggers = {
                    hoverTrigger
                }
            };
        }

        #endregion

        // https://stackoverflow.com/questions/7598776/getting-the-color-of-brush-purely-from-application-resources
        private static void StyleTreeGridView(TreeGridView etoTreeGridView, double textBlockPadding = 2, bool addCellBorder = false) {
            // Grids without a TreeGridViewHandler are ignored. All the work waits until Load, when
            // the WPF columns exist.
            if (etoTreeGridView.Handler is not TreeGridViewHandler gridViewHandler) {
                return;
            }

            etoTreeGridView.Load += (_, _) => {
                if (etoTreeGridView.ToNative(false) is DataGrid wpfGrid) {

                    foreach (var wpfColumn in wpfGrid.Columns) {
                        // Auto-width columns that the user cannot resize become 1*, so they share
                        // the leftover width. For example, two such columns each take half of it.
                        if (wpfColumn.Width == DataGridLength.Auto && !wpfColumn.CanUserResize) {
                            wpfColumn.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                        }
                    }
                }

                // Text inside a cell looks up to its DataGridCell for selection state and to the
                // nearest Selector for IsSelectionActive.
                var relativeSourceParentCell = new RelativeSource {
                    Mode = RelativeSourceMode.FindAncestor,
                    AncestorType = typeof(DataGridCell)
                };
                var relativeSourceParentDataGrid = new RelativeSource {
                    Mode = RelativeSourceMode.FindAncestor,
                    AncestorType = typeof(Selector)
                };
                Binding dataGridCellSelectedBinding = new Binding {
                    RelativeSource = relativeSourceParentCell,
                    Path = new PropertyPath(nameof(System.Windows.Controls.DataGridCell.IsSelected))
                };

                var dataTrigger = new DataTrigger {
                    Binding = dataGridCellSelectedBinding,
                    Value = true
                };
                // A selected cell paints its AccessText with the highlight colors.
                dataTrigger.Setters.Add(new Setter(AccessText.BackgroundProperty, highlightBrush));
                dataTrigger.Setters.Add(new Setter(AccessText.ForegroundProperty, highlightTextBrush));

                var dataGridSelectionModeTrigger = new Binding {
                    RelativeSource = relativeSourceParentDataGrid,
                    Path = new PropertyPath("IsSelectionActive")
                };

                // When both triggers match, the later one wins for Background. So a selected cell
                // in a grid without keyboard focus shows inactiveHighlightBrush, while the
                // foreground stays highlightTextBrush.
                var multiDataTrigger = new MultiDataTrigger();
                multiDataTrigger.Conditions.Add(new Condition { Binding = dataGridCellSelectedBinding, Value = true });
                multiDataTrigger.Conditions.Add(new Condition { Binding = dataGridSelectionModeTrigger, Value = false });
                multiDataTrigger.Setters.Add(new Setter(AccessText.BackgroundProperty, inactiveHighlightBrush));

                var resourceStyle = new Style(typeof(AccessText));
                resourceStyle.Triggers.Add(dataTrigger);
                resourceStyle.Triggers.Add(multiDataTrigger);

                var resourceStyleTextBlock = new Style(typeof(System.Windows.Controls.TextBlock));
                // textBlockPadding applies uniformly; the default of 2 gives Thickness(2,2,2,2).
                resourceStyleTextBlock.Setters.Add(new Setter(System.Windows.Controls.TextBlock.PaddingProperty, new Thickness(textBlockPadding)));
                var trigger = new Trigger {
                    Property = System.Windows.Controls.DataGridCell.IsSelectedProperty,
                    Value = true
                };
                // Selected cells become transparent so that the selection color comes only from
                // the text element styles above.
                trigger.Setters.Add(new Setter(Control.BackgroundProperty, transparentBrush));

                var style = new Style(typeof(DataGridCell));
                style.Setters.Add(new Setter(Control.BorderThicknessProperty, new Thickness(0)));
                style.Triggers.Add(trigger);
                style.Resources.Add(typeof(AccessText), resourceStyle);
                style.Resources.Add(typeof(System.Windows.Controls.TextBlock), resourceStyleTextBlock);

                // Optional thin border, 0.3 units, around both the grid and each cell, in the
                // system active-border color.
                if (addCellBorder) {
                    var activeBorderBrush = System.Windows.SystemColors.ActiveBorderBrush;
                    if (etoTreeGridView.ToNative(false) is DataGrid dataGrid) {
                        dataGrid.BorderBrush = activeBorderBrush;
                        dataGrid.BorderThickness = new Thickness(0.3);
                    }

                    style.Setters.Add(new Setter(Control.BorderThicknessProperty, new Thickness(0.3)));
                    style.Setters.Add(new Setter(Control.BorderBrushProperty, activeBorderBrush));
                }

                // Replaces the grid's whole CellStyle, including the one set by the default
                // TreeGridView registration.
                gridViewHandler.Control.CellStyle = style;
            };
        }

        private static void FreezeBrushes() {
            // Only transparentBrush is checked. If it cannot be frozen, no brush is frozen, since
            // Freeze throws on a brush that cannot be frozen.
            if (!transparentBrush.CanFreeze) {
                return;
            }

            transparentBrush.Freeze();
            highlightBrush.Freeze();
            inactiveHighlightBrush.Freeze();
            defaultTextBrush.Freeze();
            linkBrush.Freeze();
            highlightTextBrush.Freeze();
            disabledBrush.Freeze();
            lightBackgroundBrush.Freeze();
            defaultBorderBrush.Freeze();
            buttonBorderBrush.Freeze();
        }

        /// <summary>
        /// The TextBlock exists only once the label's template has been applied, so trimming is set
        /// in Loaded. If no TextBlock is found, nothing changes.
        /// </summary>
        private static void ApplyLabelTrimmingStyle(Label label) {
            // Apply trimming on WPF level because we currently rely on the layouting engine to measure
            // whether the text is going to get cut off or not, and Eto stack layout is achieveing that
            // by measuring the control's DesiredSize during the measure stage, which happens before
            // the main layuot update.
            var wpfLabel = label.ToNative(false);
            wpfLabel.Loaded += (sender, e) => {
                var textBlock = wpfLabel.GetDescendantOfType<TextBlock>();
                if (textBlock != null) {
                    textBlock.TextTrimming = TextTrimming.CharacterEllipsis;
                }
            };
        }

        /// <summary>
        /// Cells without a TextBoxCellHandler are ignored. Alignment goes through the Eto handler,
        /// and the WPF ElementStyle is rebuilt on top of the current one.
        /// </summary>
        private static void ApplyTextBoxCellStyle(TextBoxCell cell, bool wrap, TextAlignment textAlignment = TextAlignment.Left) {
            if (cell.Handler is not TextBoxCellHandler cellHandler) {
                return;
            }

            cellHandler.VerticalAlignment = VerticalAlignment.Center;
            cellHandler.TextAlignment = textAlignment;

            cellHandler.Control.ElementStyle = ApplyTextBoxStyle(cellHandler.Control.ElementStyle, wrap);
        }

        /// <summary>
        /// Two steps in order: the selection-aware foreground style is set first, and the trimming
        /// style is then based on it, so it keeps those triggers.
        /// </summary>
        private static void ApplyTextBoxCellStyle(Label labelCellControl) {
            if (labelCellControl.Handler is not LabelHandler handler) {
                return;
            }

            handler.VerticalAlignment = VerticalAlignment.Center;
            handler.TextAlignment = TextAlignment.Left;

            handler.Control.Style = CreateLinkCellStyle<System.Windows.Controls.Label>(highlightTextBrush, defaultTextBrush);
            handler.Control.Style = ApplyTextBoxStyle(handler.Control.Style, wrap: false);
        }

        /// <summary>
        /// The cast throws if the handler is not a LinkButtonHandler. Alignment is set directly on
        /// the WPF control, not through the Eto handler.
        /// </summary>
        private static void ApplyLinkCellStyle(LinkButton linkButtonCellControl) {
            var handler = (LinkButtonHandler) linkButtonCellControl.Handler;
            handler.Control.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            handler.Control.TextAlignment = System.Windows.TextAlignment.Left;

            // LinkButton applies its own style over our style when loaded, so we need to intercept that style application
            // to add the default text color to our LinkButton
            linkButtonCellControl.LoadComplete += (sender, args) => {
                // The text colour of the hyperlink, just like the color of the default label is set in its style
                handler.Hyperlink.Style = CreateLinkCellStyle<Hyperlink>(highlightTextBrush, linkBrush);

                // The textblock wrapping the hyperlink may have to be resized, so we need to apply the TextBox style to it
                handler.Control.Style = ApplyTextBoxStyle(handler.Control.Style, wrap: false);
            };
        }

        /// <summary>
        /// Foreground starts as defaultColor. A selected cell in a focused grid uses
        /// highlightColor, and a selected cell in an unfocused grid goes back to defaultColor,
        /// because the later trigger wins.
        /// </summary>
        private static Style CreateLinkCellStyle<T>(Brush highlightColor, Brush defaultColor) {
            var style = new Style(typeof(T));

            var relativeSourceParentDataGrid = new RelativeSource {
                AncestorType = typeof(DataGridCell)
            };

            var relativeSourceParentSelector = new RelativeSource {
                AncestorType = typeof(Selector)
            };

            // The binding path is taken from the dependency property names, "IsSelected" and
            // "IsSelectionActive", and looked up on the nearest ancestor of each type.
            Binding bindDataGridCellSelected = new Binding(DataGridCell.IsSelectedProperty.Name) { RelativeSource = relativeSourceParentDataGrid };
            var actionSelected = new Setter(TextElement.ForegroundProperty, highlightColor);

            var triggerSelectedCell = new DataTrigger { Binding = bindDataGridCellSelected, Value = true };
            triggerSelectedCell.Setters.Add(actionSelected);

            Binding bindDataGridSelectionMode = new Binding(Selector.IsSelectionActiveProperty.Name) { RelativeSource = relativeSourceParentSelector };
            var triggerUnfocused = new MultiDataTrigger();
            triggerUnfocused.Conditions.Add(new Condition { Binding = bindDataGridCellSelected, Value = true });
            triggerUnfocused.Conditions.Add(new Condition { Binding = bindDataGridSelectionMode, Value = false });
            triggerUnfocused.Setters.Add(new Setter(TextElement.ForegroundProperty, defaultColor));

            var actionUnselected = new Setter(TextElement.ForegroundProperty, defaultColor);

            style.Setters.Add(actionUnselected);
            style.Triggers.Add(triggerSelectedCell);
            style.Triggers.Add(triggerUnfocused);

            return style;
        }

        /// <summary>
        /// Returns a new style; a null input gives a style with no target type. Every result adds a
        /// uniform margin of 2.
        /// </summary>
        private static Style ApplyTextBoxStyle(Style? styleToModify, bool wrap) {
            var wpfStyle = styleToModify != null ? new Style(styleToModify.TargetType, styleToModify) : new Style(); // make new style
            wpfStyle.Setters.Add(new Setter(FrameworkElement.MarginProperty, new Thickness(2)));

            if (wrap) {
                // Wrap and trimming are mutually exclusive here: wrapping cells grow in height,
                // and non-wrapping cells end in "…" when the text is too long.
                wpfStyle.Setters.Add(new Setter(System.Windows.Controls.TextBlock.TextWrappingProperty, TextWrapping.Wrap));
            } else {
                wpfStyle.Setters.Add(new Setter(System.Windows.Controls.TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis));
            }

            return wpfStyle;
        }

        // In order for this to work, the WPF resources dictionary of the control type must match the name of the control (+ suffix)
        // NOTE Never name a custom control DataGrid due, as the style is also applied to all datagrids
        private static void ApplyWpfStyle<TControl>() where TControl : Eto.Forms.Control {
            // Example: ApplyWpfStyle<GroupBox> loads WpfStyles/GroupBox.xaml and assigns its
            // "GroupBoxStyle" entry to each GroupBox's native element.
            Eto.Style.Add<TControl>(
                null,
                control => { ApplyWpfStyle(control.ToNative(false), typeof(TControl).Name); });
        }

        private static void ApplyWpfStyle<TEtoControl, TWpfControl>()
            where TEtoControl : Eto.Forms.Control where TWpfControl : System.Windows.Controls.Control {

            // Same as the one-type overload, except the XAML file and key come from the WPF type
            // name rather than the Eto type name.
            Eto.Style.Add<TEtoControl>(
                null,
                control => { ApplyWpfStyle(control.ToNative(false), typeof(TWpfControl).Name); });
        }

        /// <summary>
        /// Each call loads a fresh dictionary, so styles are not shared between controls. A missing
        /// key yields null, which clears the control's Style.
        /// </summary>
        internal static void ApplyWpfStyle(FrameworkElement control, string styleName) {
            var resources = GetWpfResourceDictionary(styleName);
            control.Style = (Style) resources[styleName + nameof(Style)];
        }

        /// <summary>
        /// Same lookup as ApplyWpfStyle, but returns the style for the caller to use, as
        /// AddTextControlStyle does.
        /// </summary>
        private static Style GetWpfStyle(string styleName) {
            var resources = GetWpfResourceDictionary(styleName);
            return (Style) resources[styleName + nameof(Style)];
        }

        private static void ApplyWpfTemplate(Control control, string styleName) {
            var resources = GetWpfResourceDictionary(styleName);
            // The template key uses the "Template" suffix, for example "CheckMenuItemTemplate".
            control.Template = (ControlTemplate) resources[styleName + "Template"];
        }

        private static ResourceDictionary GetWpfResourceDictionary(string name) {
            // Setting Source loads and parses the XAML from this assembly's WpfStyles folder;
            // "ComboBox" maps to WpfStyles/ComboBox.xaml.
            return new ResourceDictionary {
                Source = new Uri("/Zenranix.Modeler.UIFramework.Windows;component/WpfStyles/" + name + ".xaml", UriKind.RelativeOrAbsolute)
            };
        }

        private static void EnsureVisibility(Panel etoPanel) {
            var panel = etoPanel.ToNative(false);
            // Only panels whose native element is a Border are handled.
            if (panel is not Border border) {
                return;
            }

            // Width is set to VALIDATION_CONTROL_WIDTH every time the border becomes visible;
            // becoming hidden changes nothing.
            border.IsVisibleChanged += (sender, e) => {
                if (!border.IsVisible) {
                    return;
                }

                border.Width = Zenranix.Modeler.Theming.Styling.VALIDATION_CONTROL_WIDTH;
            };
        }

        private static void InitToolBarControls() {
            // Toolbar buttons take "ToolBarButtonStyle" from WpfStyles/ToolBarButton.xaml and have
            // a transparent border. The Eto background is set before the type check, so it applies
            // even to non-Button natives.
            Eto.Style.Add<Button>(
                "ToolBarButtonStyle",
                etoButton => {
                    etoButton.BackgroundColor = Eto.Drawing.Colors.Transparent;
                    if (etoButton.ToNative() is not System.Windows.Controls.Button button) {
                        return;
                    }

                    ApplyWpfStyle(button, "ToolBarButton");
                    button.BorderBrush = transparentBrush;
                });

            // Only background and border are changed; a checked toolbar toggle keeps the rest of
            // its current style.
            Eto.Style.Add<Button>(
                "ToolbarToggleButtonCheckedStyle",
                etoButton => {
                    etoButton.BackgroundColor = (Eto.Drawing.Color) ColorScheme.Background.ToolbarButtonHighlight;
                    if (etoButton.ToNative() is not System.Windows.Controls.Button button) {
                        return;
                    }

                    button.BorderBrush = toolbarButtonHighlightBorderBrush;
                });
        }

        private static void AddTextControlStyle(Eto.Forms.TextControl textControl) {
            // Mimic default textbox style (as we can't just build on top of the default style), and add text edit mode bgr color depending on readonly state
            var dataBinding = new Binding { Path = new PropertyPath(nameof(TextBoxBase.IsReadOnly)), RelativeSource = RelativeSource.Self };

            var backgroundColorReadOnlyTrigger = new DataTrigger {
                Binding = dataBinding,
                Value = true
            };
            // Read-only boxes use disabledBrush and editable ones lightBackgroundBrush, and the
            // triggers swap them if IsReadOnly changes later.
            backgroundColorReadOnlyTrigger.Setters.Add(new Setter(Control.BackgroundProperty, disabledBrush));

            var backgroundColorEditableTrigger = new DataTrigger {
                Binding = dataBinding,
                Value = false
            };
            backgroundColorEditableTrigger.Setters.Add(new Setter(Control.BackgroundProperty, lightBackgroundBrush));

            var style = new Style(typeof(System.Windows.Controls.TextBox));
            style.Triggers.Add(backgroundColorReadOnlyTrigger);
            style.Triggers.Add(backgroundColorEditableTrigger);

            // The watermark style's setters are copied one by one instead of using it as a base,
            // and its triggers are not copied.
            var wpfStyle = GetWpfStyle("WatermarkTextBox");
            foreach (var setter in wpfStyle.Setters) {
                style.Setters.Add(setter);
            }

            // Replaces the native Style entirely, so this runs for TextBox and TextArea before
            // TextArea sets its padding.
            textControl.ToNative(false).Style = style;
        }

        private static void InitInfoWindow() {
            // Sets the font and color through Eto rather than WPF: 8.5-point default system font
            // in the accent text color.
            Eto.Style.Add<TextControl>(
                "InfoWindowLabelStyle",
                textControl => {
                    textControl.Font = new Eto.Drawing.Font(SystemFont.Default, 8.5f, FontDecoration.None);
                    textControl.TextColor = (Eto.Drawing.Color) ColorScheme.Text.Accent;
                });
        }

        /// <summary>
        /// Only Eto Forms get AllowsTransparency. The transparent window background plus the
        /// padding leave room for the drop shadow drawn around the content.
        /// </summary>
        private static void ApplyPopupWindowStyle(Window window, int padding) {
            var wpfWindow = window.ToNative();
            if (window is Form) {
                wpfWindow.AllowsTransparency = true;
            }

            window.BackgroundColor = Eto.Drawing.Colors.Transparent;
            window.Padding = new Padding(padding);

            // Set popup background color to transparent, add shadow effect
            wpfWindow.Loaded += (sender, args) => {
                // The first visual child is expected to be a Border. If it is not, no shadow is
                // added; Direction 270 casts the shadow downward.
                if (VisualTreeHelper.GetChild(wpfWindow, 0) is Border wpfContainer) {
                    wpfContainer.Background = transparentBrush;
                    wpfContainer.Effect = new System.Windows.Media.Effects.DropShadowEffect {
                        Color = System.Windows.Media.Colors.LightGray,
                        Direction = 270,
                        BlurRadius = 10,
                        ShadowDepth = 1,
                        Opacity = 0.5
                    };
                }
            };
        }

        /// <summary>
        /// Returns early when the native control is not a WPF DataGrid. All later handlers capture
        /// wpfDataGrid from this point.
        /// </summary>
        private static void ApplyGridViewStyle(GridView etoGrid) {
            // Workaround: Remove extraneous vertical scroll bar
            var wpfDataGrid = etoGrid.ToNative(false) as DataGrid;
            if (wpfDataGrid == null) {
                return;
            }

            var resources = GetWpfResourceDictionary("GridViewStyle");
            // The dictionary file is GridViewStyle.xaml, but the key is "GridViewStyle" built from
            // the type name.
            wpfDataGrid.Style = (Style) resources[nameof(GridView) + nameof(Style)];

            // Workaround for WPF-message loop auto-applying focus to the first tabstopped cell in a GridView
            var wpfCellStyle = new Style(typeof(DataGridCell));
            wpfCellStyle.Setters.Add(new Setter(Control.BorderThicknessProperty, new Thickness(0)));
            // Cells are not tab stops unless selected, so Tab moves only to the selected cell.
            wpfCellStyle.Setters.Add(new Setter(Control.IsTabStopProperty, false));
            var isSelectedTrigger = new Trigger {
                Property = DataGridCell.IsSelectedProperty,
                Value = true
            };
            isSelectedTrigger.Setters.Add(new Setter(Control.IsTabStopProperty, true));
            wpfCellStyle.Triggers.Add(isSelectedTrigger);
            wpfDataGrid.CellStyle = wpfCellStyle;

            etoGrid.Load += (sender, args) => {
                // The local grid taken from the sender hides the outer parameter inside this
                // handler.
                var etoGrid = sender as GridView;

                if (etoGrid == null) {
                    return;
                }

                // if etoGrid.width == 0, something went wrong and we can't resize columns, so just return
                if (etoGrid.Width == 0) {
                    return;
                }

                // Resizable columns become star widths proportional to their Eto widths. For
                // example, widths 100 and 200 become 100* and 200*, a 1:2 split; an unset width of
                // -1 becomes 1*.
                for (int index = 0; index < etoGrid.Columns.Count; index++) {
                    var etoColumn = etoGrid.Columns[index];
                    if (!etoColumn.Resizable) {
                        continue;
                    }

                    // Assumes the Eto and WPF column lists are in the same order, matching by
                    // index.
                    wpfDataGrid.Columns.ElementAt(index).Width = new DataGridLength(etoColumn.Width > -1 ? etoColumn.Width : 1, DataGridLengthUnitType.Star);
                }
            };

            // Workaround for column sort indicator not showing up:
            // Keep the two sort indicators in sync
            etoGrid.ColumnHeaderClick += (sender, args) => {
                var etoColumn = args.Column;
                // The WPF column is matched by reference to the Eto handler's control; headers
                // without a GridColumnHandler or a match are ignored.
                if (etoColumn.Handler is not GridColumnHandler handler) {
                    return;
                }

                var wpfColumn = wpfDataGrid.Columns.SingleOrDefault(c => c == handler?.Control);
                if (wpfColumn == null) {
                    return;
                }

                // Every column is cast to SortableEtoGridColumn, and Cast throws if one is not.
                // All other columns are reset to no sort direction.
                foreach (var column in etoGrid.Columns.Where(c => c != args.Column).Cast<SortableEtoGridColumn>()) {
                    column.SortDirection = EtoSortDirection.None;
                }

                // The WPF header arrow follows the clicked column's Eto direction; values outside
                // the three cases leave the WPF direction unchanged.
                switch (((SortableEtoGridColumn) args.Column).SortDirection) {
                    default:
                        break;
                    case EtoSortDirection.None:
                        wpfColumn.SortDirection = null;
                        break;
                    case EtoSortDirection.Descending:
                        wpfColumn.SortDirection = ListSortDirection.Descending;
                        break;
                    case EtoSortDirection.Ascending:
                        wpfColumn.SortDirection = ListSortDirection.Ascending;
                        break;
                }
            };

            // Workaround various focus issues in GridView's WPF/Eto interop
            etoGrid.GotFocus += (sender, args) => {
                // A one-shot request stored in the grid's Properties. When it is true, focus moves
                // into the grid, and the flag is cleared so later focus events do not move it
                // again.
                if (etoGrid.Properties.TryGetValue("FocusInnerSelectedRow", out var shouldFocusSelectedRow)
                    && shouldFocusSelectedRow is true) {
                    wpfDataGrid.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    etoGrid.Properties.Set("FocusInnerSelectedRow", false);
                }
            };

            wpfDataGrid.MouseRightButtonUp += (sender, args) => {
                // A right-button release with no selected row is marked handled, so it goes no
                // further along its route.
                if (wpfDataGrid.SelectedItem == null) {
                    args.Handled = true;
                }
            };
        }
    }
}

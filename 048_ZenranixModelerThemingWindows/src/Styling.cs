/*
 * Registers named Eto styles for the WPF platform and merges XAML resource dictionaries into the
 * application's resources, so those styles can point WPF controls at XAML styles by key. Init sets
 * the shared grid fonts, then calls InitStyles for dialog, info, popup and notification windows,
 * then InitAppSelectorStyling for the app selector's buttons, labels, list items and search box.
 * Each Eto style is a callback that runs against a control or its WPF handler when that style name
 * is applied. Several callbacks use SetResourceReference, so the matching dictionary must be in
 * Application.Current.Resources for the XAML style to be found.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Eto.Drawing;
using Eto.Forms;
using Eto.Wpf;
using Zenranix.Modeler.Theming;
using Application = System.Windows.Application;
using Brush = System.Windows.Media.Brush;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using Label = Eto.Forms.Label;
using Size = Eto.Drawing.Size;
using Window = Eto.Forms.Window;

namespace Zenranix.Modeler.Theming.Windows
{
    [StylesInitializer]
    public static class Styling
    {
        /// <summary>
        /// Used as the size for both the regular and the bold grid font in Init.
        /// </summary>
        private const float GRID_FONT_SIZE = 8.25f;

        /// <summary>
        /// Height shared by the app selector buttons and by the search box panel and text box.
        /// </summary>
        private static readonly int defaultControlHeight = 34;
        /// <summary>
        /// Shared by the normal, hover and selected list item styles, so switching between them
        /// does not change the row height.
        /// </summary>
        private static readonly int listItemHeight = 48;
        private static readonly CornerRadius defaultCornerRadius = new CornerRadius(4);
        private static readonly Eto.Drawing.Padding fullPadding = new Eto.Drawing.Padding(32);
        private static readonly Eto.Drawing.Padding halfPadding = new Eto.Drawing.Padding(16);
        /// <summary>
        /// Inner padding of the app selector list item panels.
        /// </summary>
        private static readonly Eto.Drawing.Padding quarterPadding = new Eto.Drawing.Padding(8);
        /// <summary>
        /// Padding around the search box image panel.
        /// </summary>
        private static readonly Eto.Drawing.Padding eightPadding = new Eto.Drawing.Padding(4);
        /// <summary>
        /// Large is used for title labels, normal for the other labels, and small for buttons.
        /// </summary>
        private static readonly Font defaultFontLarge = new Font("Segoe UI", 18);
        private static readonly Font defaultFontNormal = new Font("Segoe UI", 10.5f);
        private static readonly Font defaultFontSmall = new Font("Segoe UI", 9);
        /// <summary>
        /// Sets the size of the search box image view and the width and height limits of button
        /// images.
        /// </summary>
        private static readonly Size controlIconSize = new Size(16, 16);

        /// <summary>
        /// Converted once from the theme's transparent background and reused by every popup
        /// window's border in its Loaded handler.
        /// </summary>
        private static readonly Brush transparentBrush = WpfConversions.ToWpfBrush((Eto.Drawing.Color)ColorScheme.Background.Transparent);

        /// <summary>
        /// Merges the XAML dictionaries that hold the AppSelectorButtonPrimary and
        /// AppSelectorButtonSecondary keys the button styles refer to.
        /// </summary>
        private static void InitAppSelectorResourceDictionaries()
        {
            Collection<ResourceDictionary> resources = Application.Current.Resources.MergedDictionaries;
            resources.Add(new ResourceDictionary()
            {
                Source = new Uri("/Zenranix.Modeler.Theming.Windows;component/Resources/AppSelectorButtonPrimary.xaml", UriKind.RelativeOrAbsolute)
            });
            resources.Add(new ResourceDictionary()
            {
                Source = new Uri("/Zenranix.Modeler.Theming.Windows;component/Resources/AppSelectorButtonSecondary.xaml", UriKind.RelativeOrAbsolute)
            });
        }

        public static void InitAppSelectorStyling()
        {
            InitAppSelectorResourceDictionaries();

            // Height, text color and layout are set as local values. WPF gives local values
            // precedence over Style setters, so the XAML style cannot override them.
            Eto.Style.Add<Eto.Wpf.Forms.Controls.ButtonHandler>("AppSelectorButtonPrimaryStyle", btn =>
            {
                btn.Height = defaultControlHeight;
                btn.TextColor = Zenranix.Modeler.Theming.Styling.APP_SELECTOR_COLORS_TEXT_COLOR_WHITE;
                InitAppSelectorButton(btn);
                btn.Control.SetResourceReference(FrameworkElement.StyleProperty, "AppSelectorButtonPrimary");
            });

            // Unlike the primary style, this does not call InitAppSelectorButton, so the image
            // keeps its default layout and the label is centered rather than left aligned.
            Eto.Style.Add<Eto.Wpf.Forms.Controls.ButtonHandler>("AppSelectorButtonPrimaryCenteredStyle", btn =>
            {
                btn.Height = defaultControlHeight;
                btn.TextColor = Zenranix.Modeler.Theming.Styling.APP_SELECTOR_COLORS_TEXT_COLOR_WHITE;
                btn.Font = defaultFontSmall;
                btn.Control.SetResourceReference(FrameworkElement.StyleProperty, "AppSelectorButtonPrimary");
                btn.LabelPart.HorizontalAlignment = HorizontalAlignment.Center;
            });

            Eto.Style.Add<Eto.Wpf.Forms.Controls.ButtonHandler>("AppSelectorButtonSecondaryStyle", btn =>
            {
                btn.Height = defaultControlHeight;
                btn.TextColor = Zenranix.Modeler.Theming.Styling.APP_SELECTOR_COLORS_TEXT_COLOR_DEFAULT;
                InitAppSelectorButton(btn);
                btn.Control.SetResourceReference(FrameworkElement.StyleProperty, "AppSelectorButtonSecondary");
            });

            // The label styles differ only in text color and font size. For example, TitleStrong
            // pairs the dark color with 18 pt, and Stronger pairs the darker color with 10.5 pt.
            Eto.Style.Add<Label>("AppSelectorLabelStyle", lbl =>
            {
                lbl.TextColor = Zenranix.Modeler.Theming.Styling.APP_SELECTOR_COLORS_TEXT_COLOR_DEFAULT;
                lbl.Font = defaultFontNormal;
            });
            Eto.Style.Add<Label>("AppSelectorLabelStrongStyle", lbl =>
            {
                lbl.TextColor = Zenranix.Modeler.Theming.Styling.APP_SELECTOR_COLORS_TEXT_COLOR_DARK;
                lbl.Font = defaultFontNormal;
            });
            Eto.Style.Add<Label>("AppSelectorLabelStrongerStyle", lbl =>
            {
                lbl.TextColor = Zenranix.Modeler.Theming.Styling.APP_SELECTOR_COLORS_TEXT_COLOR_DARKER;
                lbl.Font = defaultFontNormal;
            });
            Eto.Style.Add<Label>("AppSelectorLabelTitleStyle", lbl =>
            {
                lbl.TextColor = Zenranix.Modeler.Theming.Styling.APP_SELECTOR_COLORS_TEXT_COLOR_DEFAULT;
                lbl.Font = defaultFontLarge;
            });
            Eto.Style.Add<Label>("AppSelectorLabelSubtitleStyle", lbl =>
            {
                lbl.TextColor = Zenranix.Modeler.Theming.Styling.APP_SELECTOR_COLORS_TEXT_COLOR_DEFAULT;
                lbl.Font = defaultFontNormal;
            });
            Eto.Style.Add<Label>("AppSelectorLabelTitleStrongStyle", lbl =>
            {
                lbl.TextColor = Zenranix.Modeler.Theming.Styling.APP_SELECTOR_COLORS_TEXT_COLOR_DARK;
                lbl.Font = defaultFontLarge;
            });

            // The three list item states share height, padding and corner radius and differ only
            // in background color.
            Eto.Style.Add<Eto.Wpf.Forms.Controls.PanelHandler>("AppSelectorListItemStyle", panel =>
            {
                panel.Height = listItemHeight;
                panel.Padding = quarterPadding;
                panel.BackgroundColor = Zenranix.Modeler.Theming.Styling.APP_SELECTOR_COLORS_BACKGROUND_PRIMARY;
                panel.Control.CornerRadius = defaultCornerRadius;
            });
            Eto.Style.Add<Eto.Wpf.Forms.Controls.PanelHandler>("AppSelectorListItemHoverStyle", panel =>
            {
                panel.Height = listItemHeight;
                panel.Padding = quarterPadding;
                panel.BackgroundColor = Zenranix.Modeler.Theming.Styling.APP_SELECTOR_COLORS_LIST_ITEM_HOVER;
                panel.Control.CornerRadius = defaultCornerRadius;
            });
            Eto.Style.Add<Eto.Wpf.Forms.Controls.PanelHandler>("AppSelectorListItemSelectedStyle", panel =>
            {
                panel.Height = listItemHeight;
                panel.Padding = quarterPadding;
                panel.BackgroundColor = Zenranix.Modeler.Theming.Styling.APP_SELECTOR_COLORS_APP_SELECTED;
                panel.Control.CornerRadius = defaultCornerRadius;
            });

            // The same style name is also registered for TextBoxHandler below. Eto matches styles
            // by handler type, so the panel gets the white rounded frame and the text box gets the
            // height and its own background.
            Eto.Style.Add<Eto.Wpf.Forms.Controls.PanelHandler>("AppSelectorSearchBoxStyle", panel =>
            {
                panel.Height = defaultControlHeight;
                panel.BackgroundColor = Eto.Drawing.Colors.White;
                panel.Control.CornerRadius = defaultCornerRadius;
            });
            Eto.Style.Add<Eto.Wpf.Forms.Controls.TextBoxHandler>("AppSelectorSearchBoxStyle", tb =>
            {
                tb.Height = defaultControlHeight;
                tb.BackgroundColor = Zenranix.Modeler.Theming.Styling.APP_SELECTOR_COLORS_SEARCH_BOX_TEXT_COLOR;
            });
            // Registered for PanelHandler and ImageViewHandler under one name: the panel gets 4
            // units of padding and the image view a 16×16 size.
            Eto.Style.Add<Eto.Wpf.Forms.Controls.PanelHandler>("AppSelectorSearchBoxImagesStyle", panel =>
            {
                panel.Padding = eightPadding;
            });
            Eto.Style.Add<Eto.Wpf.Forms.Controls.ImageViewHandler>("AppSelectorSearchBoxImagesStyle", panel =>
            {
                panel.Size = controlIconSize;
            });
        }

        /// <summary>
        /// The grid fonts are assigned before any style is registered. The window dictionaries are
        /// merged before the app selector ones.
        /// </summary>
        public static void Init()
        {
            Zenranix.Modeler.Theming.Styling.GridFontRegular = new Font(SystemFont.Default, GRID_FONT_SIZE);
            Zenranix.Modeler.Theming.Styling.GridFontBold = new Font(SystemFont.Bold, GRID_FONT_SIZE);

            InitStyles();
            InitAppSelectorStyling();
        }

        /// <summary>
        /// Merges a module's WPF dictionary (/{assembly};component/{folder}/{name}.xaml) into the
        /// application resources, beside the dictionaries this class merges itself.
        /// </summary>
        public static void AddResourceDictionary(string assemblyName, string folder, string name)
        {
            // For example, ("My.Module", "Resources", "Buttons") gives the URI
            // "/My.Module;component/Resources/Buttons.xaml".
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("/" + assemblyName + ";component/" + folder + "/" + name + ".xaml", UriKind.RelativeOrAbsolute)
            });
        }

        /// <summary>
        /// Gives the control the application-resource style of that key, as the app selector buttons get theirs.
        /// </summary>
        public static void ApplyWpfStyle(FrameworkElement control, string styleName)
        {
            // A resource reference is dynamic: if the key is not yet in the resources, the style
            // is applied once a dictionary containing it is added.
            control.SetResourceReference(FrameworkElement.StyleProperty, styleName);
        }

        /// <summary>
        /// Merges dictionaries from the core view assembly; DialogWindowStyle.xaml supplies the key
        /// used by the dialog window style.
        /// </summary>
        private static void InitResourceDictionaries()
        {
            Collection<ResourceDictionary> resources = Application.Current.Resources.MergedDictionaries;
            resources.Add(new ResourceDictionary()
            {
                Source = new Uri("/Zenranix.Modeler.Core.View.Windows;component/MainWindow/Resources/MxDockButtonStyle.xaml", UriKind.RelativeOrAbsolute)
            });
            resources.Add(new ResourceDictionary()
            {
                Source = new Uri("/Zenranix.Modeler.Core.View.Windows;component/MainWindow/Resources/DialogWindowStyle.xaml", UriKind.RelativeOrAbsolute)
            });
        }

        private static void InitStyles()
        {
            InitResourceDictionaries();

            Eto.Style.Add<Window>("DialogWindowStyle", (etoForm) =>
            {
                // ToNative returns the WPF window behind the Eto window, which the rest of this
                // callback configures directly.
                var wpfForm = etoForm.ToNative();

                // The anonymous object lets the XAML style bind to these two flags. Its values are
                // read once here and raise no change notifications, so later changes to the Eto
                // properties are not seen by the bindings. It also replaces any earlier
                // DataContext.
                wpfForm.DataContext = new
                {
                    Minimizable = etoForm.Minimizable,
                    Maximizable = etoForm.Maximizable
                };

                wpfForm.SetResourceReference(FrameworkElement.StyleProperty, "DialogWindowStyle");

                // The SystemCommands routed commands do nothing unless the window binds them.
                // Close, minimize and maximize go through the Eto window so that Eto runs its own
                // handling, while restore acts on the WPF window directly.
                wpfForm.CommandBindings.Add(
                    new System.Windows.Input.CommandBinding(
                        SystemCommands.CloseWindowCommand, delegate
                        {
                            etoForm.Close();
                        }));
                wpfForm.CommandBindings.Add(
                    new System.Windows.Input.CommandBinding(
                        SystemCommands.MinimizeWindowCommand, delegate
                        {
                            etoForm.Minimize();
                        }));
                wpfForm.CommandBindings.Add(
                    new System.Windows.Input.CommandBinding(
                        SystemCommands.MaximizeWindowCommand, delegate
                        {
                            etoForm.Maximize();
                        }));
                wpfForm.CommandBindings.Add(
                    new System.Windows.Input.CommandBinding(
                        SystemCommands.RestoreWindowCommand, delegate
                        {
                            SystemCommands.RestoreWindow(wpfForm);
                        }));
                wpfForm.CommandBindings.Add(
                    new System.Windows.Input.CommandBinding(
                        SystemCommands.ShowSystemMenuCommand, delegate
                        {
                            // Opens the system menu 40 units below the window's top-left corner,
                            // or below (0, 0) when maximized. For example, a normal window at Left
                            // 200 and Top 100 gives (200, 140); a maximized one gives (0, 40).
                            SystemCommands.ShowSystemMenu(wpfForm, new System.Windows.Point(wpfForm.WindowState == System.Windows.WindowState.Maximized ? 0 : wpfForm.Left, (wpfForm.WindowState == System.Windows.WindowState.Maximized ? 0 : wpfForm.Top) + 40));
                        }));
            });

            // Info windows get the popup look with 10 units of padding and are also centered.
            // Popup windows get the same padding without centering, and notification windows get
            // no padding.
            Eto.Style.Add<Window>("InfoWindowStyle", (window) =>
            {
                ApplyPopupWindowStyle(window, padding: 10);
                SetWindowStartupLocation(window);
            });
            Eto.Style.Add<Window>("PopupWindowStyle", (window) => ApplyPopupWindowStyle(window, padding: 10));
            Eto.Style.Add<Window>("NotificationWindowStyle", (window) => ApplyPopupWindowStyle(window, padding: 0));
        }

        /// <summary>
        /// Makes the window background transparent and, once loaded, turns the window's root Border
        /// into a transparent area with a soft shadow.
        /// </summary>
        private static void ApplyPopupWindowStyle(Window window, int padding)
        {
            var wpfWindow = window.ToNative();
            // WPF accepts AllowsTransparency only before a window is shown and only with
            // WindowStyle None, and here it is set only for Form windows; other windows keep the
            // default.
            if (window is Form)
            {
                wpfWindow.AllowsTransparency = true;
            }
            window.BackgroundColor = Eto.Drawing.Colors.Transparent;

            window.Padding = new Eto.Drawing.Padding(padding);

            // The visual tree exists only after the template is applied, so the border is looked
            // up on Loaded. If the first visual child is not a Border, nothing is changed.
            wpfWindow.Loaded += (sender, args) =>
            {
                if (VisualTreeHelper.GetChild(wpfWindow, 0) is Border windowBorder)
                {
                    windowBorder.Background = transparentBrush;
                    // Direction 270 with depth 1 casts the shadow straight down by one unit. It is
                    // blurred over 10 units at half opacity in light gray.
                    windowBorder.Effect = new DropShadowEffect()
                    {
                        Color = System.Windows.Media.Colors.LightGray,
                        Direction = 270,
                        BlurRadius = 10,
                        ShadowDepth = 1,
                        Opacity = 0.5
                    };
                }
            };
        }

        private static void SetWindowStartupLocation(Window window)
        {
            var wpfWindow = window.ToNative();

            // The startup location is set when the native source is initialized, after any Owner
            // has been assigned and before the window is placed. A window with an owner is
            // centered on it, and one without an owner is centered on the screen.
            wpfWindow.SourceInitialized += (sender, args) =>
            {
                wpfWindow.WindowStartupLocation = (wpfWindow.Owner == null) ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;
            };
        }

        /// <summary>
        /// Shared by the primary and secondary button styles, and called before the XAML style is
        /// set. The label is left aligned with 16 units of right padding. The image sits on the
        /// left with a 6-unit margin, exactly 16 wide because MinWidth equals MaxWidth, and at most
        /// 16 tall.
        /// </summary>
        internal static void InitAppSelectorButton(Eto.Wpf.Forms.Controls.ButtonHandler btn)
        {
            btn.Font = defaultFontSmall;
            btn.LabelPart.Padding = new Thickness(0, 0, 16, 0);
            btn.LabelPart.HorizontalAlignment = HorizontalAlignment.Left;
            btn.ImagePosition = ButtonImagePosition.Left;
            btn.ImagePart.Margin = new Thickness(6);
            btn.ImagePart.MaxHeight = controlIconSize.Height;
            btn.ImagePart.MinWidth = controlIconSize.Width;
            btn.ImagePart.MaxWidth = controlIconSize.Width;
        }
    }
}

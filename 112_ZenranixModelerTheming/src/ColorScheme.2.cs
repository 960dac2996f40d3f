/*
 * Defines the application's fixed UI palette as a tree of static classes whose properties are all
 * ColorScheme.Color values. Each value wraps an Eto color and converts implicitly to either
 * Eto.Drawing.Color or System.Drawing.Color, so one property serves both drawing stacks.
 * CommonColors holds the base swatches, and Background, Border and Text map UI roles onto those
 * swatches or onto literal hex values. Properties written with => are looked up on every access.
 * Those written with { get; } = are fixed once, when their class is first initialized.
 */
using System.Runtime.CompilerServices;
using Eto.Drawing;
using Zenranix.Common;

namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// Single source for all colors for the UI
    /// </summary>
    public static class ColorScheme
    {
        /// <summary>
        /// Pairs an Eto color with a System.Drawing copy that is filled on first use. Instances are
        /// often shared: many role properties return the same CommonColors object, so they also
        /// share its cached legacy value.
        /// </summary>
        public class Color
        {
            /// <summary>
            /// The authoritative value. The Eto conversion returns it unchanged, and the legacy
            /// value is derived from it.
            /// </summary>
            private readonly Eto.Drawing.Color etoColor;
            /// <summary>
            /// Stays null until the first conversion to System.Drawing.Color, then keeps the
            /// ToLegacy result for reuse.
            /// </summary>
            [CanBeNull] private System.Drawing.Color? winFormsColor;

            /// <summary>
            /// Internal, so code outside the assembly takes colors from the scheme properties
            /// rather than constructing its own.
            /// </summary>
            internal Color(Eto.Drawing.Color etoColor)
            {
                this.etoColor = etoColor;
            }

            /// <summary>
            /// The first call runs ToLegacy and stores the result, and later calls return the
            /// stored value without converting again. A null color throws NullReferenceException,
            /// because the field is read without a check.
            /// </summary>
            public static implicit operator System.Drawing.Color(Color color)
            {
                if (!color.winFormsColor.HasValue)
                    color.winFormsColor = color.etoColor.ToLegacy();
                return color.winFormsColor.Value;
            }

            /// <summary>
            /// Returns the wrapped Eto value directly, with no cache involved. A null color throws
            /// NullReferenceException here too.
            /// </summary>
            public static implicit operator Eto.Drawing.Color(Color color)
            {
                return color.etoColor;
            }
        }

        /// <summary>
        /// Base palette that the role classes refer to. Most members are internal, so other
        /// assemblies reach these swatches only through the role properties, except for the public
        /// Blue3, Midnight1 and Midnight50.
        /// </summary>
        public static class CommonColors
        {
            // Common colors
            internal static Color Black { get; } = new Color(Eto.Drawing.Color.Parse("#000000"));

            public static Color Blue3 { get; } = new Color(Eto.Drawing.Color.Parse("#BFE7FC"));
            internal static Color Blue9 { get; } = new Color(Eto.Drawing.Color.Parse("#0098EC"));
            /// <summary>
            /// Eight hex digits: Eto's parser reads the leading pair as alpha, here 0x80 = 128 of
            /// 255, about half opacity. The six-digit entries are fully opaque.
            /// </summary>
            internal static Color Blue9Opacity50 { get; } = new Color(Eto.Drawing.Color.Parse("#800098EC"));
            internal static Color Blue10 { get; } = new Color(Eto.Drawing.Color.Parse("#0086D9"));
            internal static Color Blue11 { get; } = new Color(Eto.Drawing.Color.Parse("#0072C6"));

            internal static Color Coral8 { get; } = new Color(Eto.Drawing.Color.Parse("#FF6161"));
            internal static Color Coral11 { get; } = new Color(Eto.Drawing.Color.Parse("#D53047"));

            /// <summary>
            /// Shared by several roles (Toolbar, Tag, ToolWindow, TabbedEditor, TabSelected,
            /// MarketplaceControl), so editing it changes all of them at once.
            /// </summary>
            internal static Color ZenranixGray { get; } = new Color(Eto.Drawing.Color.Parse("#EEEEEE"));

            public static Color Midnight1 { get; } = new Color(Eto.Drawing.Color.Parse("#FDFDFD"));
            internal static Color Midnight5 { get; } = new Color(Eto.Drawing.Color.Parse("#F3F3F4"));
            internal static Color Midnight10 { get; } = new Color(Eto.Drawing.Color.Parse("#E7E7E9"));
            internal static Color Midnight15 { get; } = new Color(Eto.Drawing.Color.Parse("#DADCDE"));
            internal static Color Midnight20 { get; } = new Color(Eto.Drawing.Color.Parse("#CED0D3"));
            internal static Color Midnight25 { get; } = new Color(Eto.Drawing.Color.Parse("#C2C4C9"));
            internal static Color Midnight30 { get; } = new Color(Eto.Drawing.Color.Parse("#B6B8BE"));
            public static Color Midnight50 { get; } = new Color(Eto.Drawing.Color.Parse("#858992"));
            internal static Color Midnight60 { get; } = new Color(Eto.Drawing.Color.Parse("#6C717C"));
            internal static Color Midnight70 { get; } = new Color(Eto.Drawing.Color.Parse("#545A66"));
            internal static Color Midnight75 { get; } = new Color(Eto.Drawing.Color.Parse("#474E5C"));
            internal static Color Midnight80 { get; } = new Color(Eto.Drawing.Color.Parse("#3B4251"));
            internal static Color Midnight85 { get; } = new Color(Eto.Drawing.Color.Parse("#2F3646"));
            internal static Color Midnight90 { get; } = new Color(Eto.Drawing.Color.Parse("#232B3B"));
            internal static Color Midnight95 { get; } = new Color(Eto.Drawing.Color.Parse("#161F30"));
            internal static Color Midnight100 { get; } = new Color(Eto.Drawing.Color.Parse("#0A1325"));

            internal static Color White { get; } = new Color(Eto.Drawing.Color.Parse("#FFFFFF"));
            /// <summary>
            /// Same alpha form as Blue9Opacity50, applied to the white value.
            /// </summary>
            internal static Color WhiteOpacity50 { get; } = new Color(Eto.Drawing.Color.Parse("#80FFFFFF"));
        }

        /// <summary>
        /// Fill colors by UI role. The =&gt; members re-read their target on each access, and the {
        /// get; } = members are captured during type initialization in declaration order.
        /// </summary>
        public static class Background
        {
            public static Color Banner => CommonColors.Midnight100;
            public static Color DockControl => CommonColors.Midnight15;
            /// <summary>
            /// Aliases another role, so the title-bar window buttons always follow the dock-button
            /// highlights declared below.
            /// </summary>
            public static Color MainWindowTitleBarWindowButtonMouseDown => MxDockButtonHighLight2;
            public static Color MainWindowTitleBarWindowButtonMouseOver => MxDockButtonHighLight1;
            public static Color MarketplaceControl => CommonColors.ZenranixGray;
            public static Color MarketplaceBanner => CommonColors.Blue11;
            public static Color MarketplaceButton => CommonColors.Blue9;
            public static Color MarketplaceButtonHover => CommonColors.Blue10;
            public static Color MarketplaceNavigation => CommonColors.Midnight95;
            public static Color MarketplaceNavigationButton => CommonColors.Midnight85;
            public static Color MarketplaceNavigationSearch => CommonColors.Midnight10;
            public static Color MxDockButtonHighLight1 => CommonColors.Midnight90;
            public static Color MxDockButtonHighLight2 => CommonColors.Midnight80;
            public static Color MxDockButtonHighLight3 => CommonColors.Midnight70;
            public static Color ToolWindowBadge => CommonColors.Midnight60;
            public static Color ToolWindowBadgeHighlight => CommonColors.Coral11;
            /// <summary>
            /// Returns the same Blue9 instance as MarketplaceButton and Border.Selection, so all
            /// three follow any edit to Blue9.
            /// </summary>
            public static Color UnsavedDocumentIndicator => CommonColors.Blue9;

            /// <summary>
            /// From here on, values are captured once. Static initializers run in textual order, so
            /// an initializer that referred to a { get; } = sibling declared further down would
            /// read null.
            /// </summary>
            public static Color Disabled { get; } = new Color(Eto.Drawing.Color.Parse("#F0F0F0"));
            public static Color Highlight { get; } = new Color(Eto.Drawing.Color.Parse("#0B61CD"));
            public static Color InactiveHighlight { get; } = new Color(Eto.Drawing.Color.Parse("#A0A0A0"));
            public static Color Grid { get; } = new Color(Eto.Drawing.Color.Parse("#ABABAB"));
            /// <summary>
            /// This keeps the CommonColors instance fetched at initialization. CommonColors
            /// properties are get-only, so it is the same object a =&gt; alias would return.
            /// </summary>
            public static Color LayoutGridHeader { get; } = CommonColors.Midnight5;
            public static Color Light { get; } = CommonColors.White;
            public static Color MainWindowTitleBar { get; } = CommonColors.Midnight100;
            public static Color MainWindowTitleBarCloseButtonMouseDown { get; } = new Color(Eto.Drawing.Color.Parse("#F1707A"));
            public static Color MainWindowTitleBarCloseButtonMouseOver { get; } = new Color(Eto.Drawing.Color.Parse("#E81123"));
            public static Color Notification { get; } = new Color(Eto.Drawing.Color.Parse("#111A2C"));
            public static Color ProgressBar { get; } = new Color(Eto.Drawing.Color.Parse("#F1FCF1"));
            public static Color ProgressBarForeground { get; } = new Color(Eto.Drawing.Color.Parse("#49BF4A"));
            public static Color StatusBar { get; } = CommonColors.Midnight15;
            public static Color StatusBarMouseDown { get; } = CommonColors.Midnight25;
            /// <summary>
            /// Styling.UseLegacyStyles is read once, when Background is first initialized. The
            /// chosen swatch then stays for the rest of the process, even if the flag changes
            /// later.
            /// </summary>
            public static Color StatusBarMouseOver { get; } = Styling.UseLegacyStyles ? CommonColors.White : CommonColors.Midnight20;
            public static Color TabbedEditor { get; } = CommonColors.ZenranixGray;
            public static Color TabButtonMouseOver { get; } = CommonColors.Midnight10;
            public static Color TabButtonPressed { get; } = CommonColors.Midnight15;
            public static Color TabMenuButtonMouseOver { get; } = CommonColors.Midnight25;
            public static Color TabMenuButtonPressed { get; } = CommonColors.Midnight30;
            public static Color TabControl { get; } = CommonColors.Midnight20;
            public static Color TabSelected { get; } = CommonColors.ZenranixGray;
            public static Color TabMouseOver { get; } = CommonColors.Midnight15;
            public static Color Tag { get; } = CommonColors.ZenranixGray;
            public static Color Toolbar { get; } = CommonColors.ZenranixGray;
            public static Color ToolbarButtonHighlight { get; } = new Color(Eto.Drawing.Color.Parse("#C7E4FE"));
            public static Color ToolWindow { get; } = CommonColors.ZenranixGray;
            /// <summary>
            /// Built from Eto's predefined transparent color rather than from a parsed hex string.
            /// </summary>
            public static Color Transparent { get; } = new Color(Colors.Transparent);
            public static Color TreeHeader { get; } = new Color(Eto.Drawing.Color.Parse("#F5F5F5"));

            /// <summary>
            /// Fill colors for activity kinds. Border.ActionActivity has members with the same
            /// names that supply the matching outlines.
            /// </summary>
            public static class ActionActivity
            {
                public static Color Blue { get; } = new Color(Eto.Drawing.Color.Parse("#DBE7F3"));
                public static Color Gray { get; } = new Color(Eto.Drawing.Color.Parse("#D7D7D7"));
                public static Color Green { get; } = new Color(Eto.Drawing.Color.Parse("#EAF7D9"));
                public static Color LightBlue { get; } = new Color(Eto.Drawing.Color.Parse("#DAEFFA"));
                public static Color Orange { get; } = new Color(Eto.Drawing.Color.Parse("#FEF0DD"));
                public static Color Purple { get; } = new Color(Eto.Drawing.Color.Parse("#EEDCFF"));
                public static Color Red { get; } = new Color(Eto.Drawing.Color.Parse("#FEE6E5"));
                public static Color Yellow { get; } = new Color(Eto.Drawing.Color.Parse("#FEFBD9"));
            }
        }

        /// <summary>
        /// Outline colors by role. Like Background, it mixes re-evaluated aliases with instances
        /// fixed at initialization.
        /// </summary>
        public static class Border
        {
            public static Color DockControl => CommonColors.Midnight20;
            /// <summary>
            /// Uses the half-alpha swatch, so the hover outline blends with whatever is drawn
            /// beneath it.
            /// </summary>
            public static Color Hover => CommonColors.Blue9Opacity50;
            public static Color MainWindow => CommonColors.Midnight20;
            public static Color PageEditorForm => CommonColors.Midnight20;
            public static Color Selection => CommonColors.Blue9;

            public static Color Button { get; } = new Color(Eto.Drawing.Color.Parse("#ADADAD"));
            public static Color Default { get; } = new Color(Eto.Drawing.Color.Parse("#E1E1E1"));
            public static Color MxDockError => CommonColors.Coral8;
            public static Color TabButton => CommonColors.Midnight60;
            public static Color TabMenuButton => CommonColors.Midnight90;
            public static Color ToolbarButtonHighlight { get; } = new Color(Eto.Drawing.Color.Parse("#6593CF"));
            public static Color ToolbarSeparator { get; } = new Color(Eto.Drawing.Color.Parse("#ECEBEC"));

            /// <summary>
            /// Outline counterparts of Background.ActionActivity, matched by member name.
            /// </summary>
            public static class ActionActivity
            {
                public static Color Blue { get; } = new Color(Eto.Drawing.Color.Parse("#87B0D7"));
                public static Color Gray { get; } = new Color(Eto.Drawing.Color.Parse("#888888"));
                public static Color Green { get; } = new Color(Eto.Drawing.Color.Parse("#BBE581"));
                public static Color LightBlue { get; } = new Color(Eto.Drawing.Color.Parse("#82CAED"));
                public static Color Orange { get; } = new Color(Eto.Drawing.Color.Parse("#FCCD8E"));
                public static Color Purple { get; } = new Color(Eto.Drawing.Color.Parse("#C789FF"));
                public static Color Red { get; } = new Color(Eto.Drawing.Color.Parse("#FAABA9"));
                public static Color Yellow { get; } = new Color(Eto.Drawing.Color.Parse("#F7E403"));
            }
        }

        /// <summary>
        /// Foreground colors by role, built the same way as Background and Border.
        /// </summary>
        public static class Text
        {
            public static Color Accent => CommonColors.Midnight90;
            /// <summary>
            /// Creates a new Color on every access: CommonColors.White converts implicitly to
            /// Eto.Drawing.Color for the constructor. Each result therefore starts with an empty
            /// legacy cache and is never the same reference as CommonColors.White or Text.Light.
            /// </summary>
            public static Color ToolWindowBadge => new Color(CommonColors.White);
            /// <summary>
            /// Eight digits with a leading FF alpha, so this is fully opaque, like the six-digit
            /// entries.
            /// </summary>
            public static Color Deprecation { get; } = new Color(Eto.Drawing.Color.Parse("#FF778899"));

            public static Color Error { get; } = new Color(Eto.Drawing.Color.Parse("#FF0000"));
            public static Color Highlight { get; } = new Color(Eto.Drawing.Color.Parse("#FFE35D"));
            public static Color LayoutGridHeader { get; } = CommonColors.Midnight75;
            public static Color Light { get; } = CommonColors.White;
            public static Color Link { get; } = new Color(Eto.Drawing.Color.Parse("#0091FF"));
            /// <summary>
            /// MainMenu, MainWindowTitleBar, MainWindowTitleBarButton and Light all return the
            /// single White instance and share one cached legacy value.
            /// </summary>
            public static Color MainMenu { get; } = CommonColors.White;
            public static Color MainWindowTitleBar { get; } = CommonColors.White;
            public static Color MainWindowTitleBarButton { get; } = CommonColors.White;
            public static Color MarketplaceHeader { get; } = CommonColors.Midnight90;
            public static Color MarketplaceLink { get; } = CommonColors.Blue9;
            public static Color MarketplaceLinkHover { get; } = CommonColors.Blue11;
            public static Color NotificationMessage { get; } = CommonColors.Midnight20;
            public static Color NotificationHeader { get; } = CommonColors.Midnight15;
            public static Color Note { get; } = new Color(Eto.Drawing.Color.Parse("#9A9A9A"));
            public static Color Primary { get; } = CommonColors.Black;
            public static Color Secondary { get; } = new Color(Eto.Drawing.Color.Parse("#767676"));
            public static Color StatusBar { get; } = CommonColors.Midnight90;
            public static Color SuppressedPerformanceBotRecommendation { get; } = new Color(Eto.Drawing.Color.Parse("#979797"));
            public static Color Tab { get; } = CommonColors.Midnight90;
            public static Color TabActiveSelected { get; } = CommonColors.Blue10;
        }
    }
}

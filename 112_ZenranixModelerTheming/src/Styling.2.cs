/*
 * Registers Eto style handlers that give the application's controls their sizes, colors, padding
 * and fonts. Init must be called before the controls it styles are created: it first registers
 * default handlers (null key, applied to every control of that type), then named handlers keyed by
 * the string constants below, through the Toolbar, DataHub and tree helpers. A control picks up a
 * named handler by setting its Style property to one of those constants. The numeric constants and
 * icon-derived sizes feed those handlers. The handler lambdas read ColorScheme and the fonts each
 * time a control is styled, not once at registration.
 */
using System;
using Eto.Drawing;
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Theming
{
    [StylesInitializer]
    public static class Styling
    {
        #region Named Styles

        /// <summary>
        /// Style keys. A control receives a named handler only when its Style string equals one of
        /// these values exactly. Callers that use the constant rather than a literal keep matching
        /// if a value changes. Each key is registered per control type in Init, so the same key may
        /// carry separate handlers for different types.
        /// </summary>
        public const string APP_SELECTOR_BUTTON_PRIMARY = "AppSelectorButtonPrimaryStyle";
        public const string APP_SELECTOR_BUTTON_PRIMARY_CENTERED = "AppSelectorButtonPrimaryCenteredStyle";
        public const string APP_SELECTOR_BUTTON_SECONDARY = "AppSelectorButtonSecondaryStyle";
        public const string APP_SELECTOR_LABEL = "AppSelectorLabelStyle";
        public const string APP_SELECTOR_LABEL_STRONG = "AppSelectorLabelStrongStyle";
        public const string APP_SELECTOR_LABEL_STRONGER = "AppSelectorLabelStrongerStyle";
        public const string APP_SELECTOR_LABEL_TITLE = "AppSelectorLabelTitleStyle";
        public const string APP_SELECTOR_LABEL_TITLE_STRONG = "AppSelectorLabelTitleStrongStyle";
        public const string APP_SELECTOR_LABEL_SUBTITLE = "AppSelectorLabelSubtitleStyle";
        public const string APP_SELECTOR_LIST_ITEM = "AppSelectorListItemStyle";
        public const string APP_SELECTOR_LIST_ITEM_HOVER = "AppSelectorListItemHoverStyle";
        public const string APP_SELECTOR_LIST_ITEM_SELECTED = "AppSelectorListItemSelectedStyle";
        public const string APP_SELECTOR_SEARCH_BOX = "AppSelectorSearchBoxStyle";
        public const string APP_SELECTOR_SEARCH_BOX_IMAGES = "AppSelectorSearchBoxImagesStyle";
        public const string CANVAS_STYLE = "CanvasStyle";
        public const string CHECK_BOX_DATA_GRID_CELL_STYLE = "CheckBoxDataGridCellStyle";
        public const string DATA_HUB_TOOL_WINDOW_STYLE = "DataHubToolWindowStyle";
        public const string DATA_HUB_CONTENT_STYLE = "DataHubContentStyle";
        public const string DATA_HUB_NO_ACCESS_CONTENT_STYLE = "DataHubNoAccessContentStyle";
        public const string DATA_HUB_NO_ACCESS_CLOSE_BUTTON_CONTAINER_STYLE = "DataHubNoAccessCloseContainerButtonStyle";
        public const string DATA_HUB_NO_ACCESS_CLOSE_BUTTON_STYLE = "DataHubNoAccessCloseButtonStyle";
        public const string DATA_HUB_SEARCH_BOX_STYLE = "DataHubSearchBoxStyle";
        public const string DATA_HUB_SECTION_HEADER_STYLE = "DataHubSectionHeaderStyle";
        public const string DATA_HUB_SECTION_HEADER_PANEL_STYLE = "DataHubSectionHeaderPanelStyle";
        public const string DATA_HUB_SECTION_HEADER_TITLE_STYLE = "DataHubSectionHeaderTitleStyle";
        public const string DATA_HUB_SERVICE_CONTROL_STYLE = "DataHubServiceControlStyle";
        public const string DATA_HUB_SERVICE_HEADER_STYLE = "DataHubServiceHeaderStyle";
        public const string DATA_HUB_SERVICE_SUMMARY_STYLE = "DataHubServiceSummaryStyle";
        public const string DATA_HUB_SERVICE_SUMMARY_UNSUPPORTED_STYLE = "DataHubServiceSummaryUnsupportedStyle";
        public const string TEMPLATE_BUTTON_STYLE = "TemplateButtonStyle";
        public const string DATA_HUB_SERVICE_CONTROL_CONTENT_STYLE = "DataHubServiceControlContentStyle";
        public const string DATA_HUB_SERVICE_HEADER_INFO_STYLE = "DataHubServiceHeaderInfoStyle";
        public const string DATA_HUB_SERVICE_HEADER_TITLE_STYLE = "DataHubServiceHeaderTitleStyle";
        public const string DATA_HUB_SERVICE_TREE_STYLE = "DataHubServiceTreeStyle";
        public const string DATA_HUB_SERVICE_SHOW_ALL_STYLE = "DataHubServiceShowAllStyle";
        public const string DATA_HUB_SERVICE_SHOW_ALL_Label_STYLE = "DataHubServiceShowAllLabelStyle";
        public const string DATA_HUB_SPINNER_STYLE = "DataHubSpinnerStyle";
        public const string DATA_HUB_TREE_COLUMN_STYLE = "DataHubTreeColumnStyle";
        public const string DATA_HUB_TREE_COLUMN_UNSUPPORTED_STYLE = "DataHubTreeColumnUnsupportedStyle";
        public const string DATA_HUB_POPUP_STYLE = "DataHubPopupStyle";
        public const string DATA_HUB_POPUP_BANNER_STYLE = "DataHubPopupBannerStyle";
        public const string DATA_HUB_POPUP_ICON_STYLE = "DataHubPopupIconStyle";
        public const string DATA_HUB_POPUP_PROPERTY_STYLE = "DataHubPopupPropertyStyle";
        /// <summary>
        /// The value is shorter than its neighbours' values. It is still one key: any control that
        /// sets Style to this exact string gets the Tag panel handler from InitDataHubStyles.
        /// </summary>
        public const string DATA_HUB_POPUP_TAG_STYLE = "TagStyle";
        public const string HORIZONTAL_BORDER_STYLE = "HorizontalBorderStyle";
        public const string DEFAULT_BORDER_STYLE = "DefaultBorderStyle";
        public const string DEFAULT_ICON_SIZE_STYLE = "DefaultIconSizeStyle";
        public const string DEFAULT_ICON_OPAQUE_STYLE = "DefaultIconOpaqueStyle";
        public const string DEFAULT_ICON_TRANSPARENT_STYLE = "DefaultIconTransparentStyle";
        public const string DOUBLE_ICON_STYLE = "DoubleIconStyle";
        public const string DATA_HUB_LEFT_PADDING_STYLE = "DataHubLeftPaddingStyle";
        public const string DIALOG_NON_CLOSABLE_WINDOW_STYLE = "NonClosableWindowStyle";
        public const string FOCUS_INNER_SELECTED_ROW = "FocusInnerSelectedRow";
        public const string FOCUSABLE_PANEL_STYLE = "FocusablePanelStyle";
        public const string GRID_VIEW_STYLE = "GridViewStyle";
        public const string HELP_BUTTON_STYLE = "HelpButtonStyle";
        public const string ICON_BUTTON_CELL_STYLE = "IconButtonCellStyle";
        public const string INFO_WINDOW_STYLE = "InfoWindowStyle";
        public const string INFO_WINDOW_LABEL_STYLE = "InfoWindowLabelStyle";
        public const string NOTIFICATION_BORDER_STYLE = "NotificationBorderStyle";
        public const string NOTIFICATION_BODY_STYLE = "NotificationBodyStyle";
        public const string NOTIFICATION_CLOSE_BUTTON_STYLE = "NotificationCloseButtonStyle";
        public const string NOTIFICATION_CONTENT_STYLE = "NotificationContentStyle";
        public const string NOTIFICATION_MESSAGE_STYLE = "NotificationMessageStyle";
        public const string NOTIFICATION_WINDOW_STYLE = "NotificationWindowStyle";
        public const string NOTIFICATION_HEADER_STYLE = "NotificationHeaderStyle";
        public const string NOTIFICATION_IMAGE_STYLE = "NotificationImageStyle";
        public const string NUMERIC_STEPPER_EDITABLE_STYLE = "NumericStepperEditableStyle";
        public const string NUMERIC_STEPPER_READONLY_STYLE = "NumericStepperReadonlyStyle";
        public const string POPUP_WINDOW_STYLE = "PopupWindowStyle";
        public const string PROPERTY_SPEC_STYLE = "PropertySpecStyle";
        public const string PROPERTY_SPEC_LABEL_CONTAINER_STYLE = "PropertySpecLabelContainerStyle";
        public const string PROPERTY_SPEC_LABEL_STYLE = "PropertySpecLabelStyle";
        public const string RADIOBUTTON_STYLE = "RadioButtonStyle";
        public const string RICH_TEXT_MESSAGE_CONTROL_STYLE = "RichTextMessageControlStyle";
        public const string RICH_TEXT_MESSAGE_CONTROL_TITLE_STYLE = "RichTextMessageControlTitleStyle";
        public const string SCROLLABLE_VERTICAL_ONLY = "ScrollableVerticalOnly";
        public const string SCROLLABLE_HORIZONTAL_ONLY = "ScrollableHorizontalOnly";
        public const string SEARCHBOX_STYLE = "SearchBoxStyle";
        public const string SELECTOR_STYLE = "SelectorStyle";
        public const string SELECTOR_TEXTBOX_STYLE = "SelectorTextboxStyle";
        public const string SPLIT_BUTTON_MENU_STYLE = "SplitButtonMenuStyle";
        public const string TABBED_EDITOR_STYLE = "TabbedEditorStyle";
        public const string TEXT_CONTROL_EDITABLE_STYLE = "TextControlEditableStyle";
        public const string TEXT_CONTROL_READONLY_STYLE = "TextControlReadonlyStyle";
        public const string TEXT_BOX_AND_BUTTON_STYLE = "TextBoxAndButtonStyle";
        public const string TEXT_BOX_AND_BUTTON_TEXT_BOX_STYLE = "TextBoxAndButtonTextBoxStyle";
        public const string LINK_CELL_TEXT_BOX_STYLE = "LinkCellTextBoxStyle";
        public const string LINK_CELL_LINK_STYLE = "LinkCellLinktyle";
        public const string TEXT_BOX_WRAP_DATA_GRID_CELL_STYLE = "TextBoxWrapDataGridCellStyle";
        public const string TEXT_BOX_NO_WRAP_DATA_GRID_CELL_STYLE = "TextBoxNoWrapDataGridCellStyle";
        public const string TEXT_BOX_NO_WRAP_TEXT_ALIGN_RIGHT_DATA_GRID_CELL_STYLE = "TextBoxNoWrapTextAlignRightDataGridCellStyle";
        public const string TOOLBAR_STYLE = "ToolBarStyle";
        public const string TOOLBAR_BUTTON_STYLE = "ToolBarButtonStyle";
        public const string TOOLBAR_ICON_STYLE = "ToolBarIconStyle";
        public const string TOOLBAR_TOGGLE_BUTTON_CHECKED_STYLE = "ToolbarToggleButtonCheckedStyle";
        public const string TOOLBAR_SEPARATOR_STYLE = "ToolBarSeparatorStyle";
        public const string TOOL_WINDOW_STYLE = "ToolWindowStyle";
        public const string TOOL_WINDOW_DISABLED_PANEL_STYLE = "ToolWindowDisabledPanelStyle";
        public const string TOOL_WINDOW_DISABLED_LABEL_STYLE = "ToolWindowDisabledLabelStyle";
        public const string TREE_DEFAULT_COLUMN_STYLE = "TreeDefaultColumnStyle";
        public const string TREE_DEFAULT_COLUMN_IMAGE_STYLE = "TreeDefaultColumnImageStyle";
        public const string TREE_DEFAULT_COLUMN_OPAQUE_IMAGE_STYLE = "TreeDefaultColumnOpaqueImageStyle";
        public const string TREE_DEFAULT_COLUMN_TRANSPARENT_IMAGE_STYLE = "TreeDefaultColumnTransparentImageStyle";
        public const string TREE_DEFAULT_COLUMN_LABEL_STYLE = "TreeDefaultColumnLabelStyle";
        public const string TREE_FILTER_STYLE = "TreeFilterContainerStyle";
        public const string VALIDATION_HIDDEN_STYLE = "ValidationHiddenStyle";
        public const string VALIDATION_ERROR_STYLE = "ValidationErrorStyle";
        public const string VALIDATION_WARNING_STYLE = "ValidationWarningStyle";
        public const string LINK_BUTTON_STYLE = "LinkButtonStyle";
        public const string LINK_BUTTON_TEXT_STYLE = "LinkButtonTextStyle";
        public const string LINK_BUTTON_ICON_STYLE = "LinkButtonIconStyle";
        public const string ONE_AND_A_HALF_ICON_STYLE = "OneAndAHalfIconStyle";
        public const string DIALOG_WINDOW_STYLE = "DialogWindowStyle";
        public const string OBLEVIO_STATIC_ASSIST_PANEL_TREE_STYLE = "ObleVioStaticAssistPanelTreeStyle";
        public const string OBLEVIO_STATIC_ASSIST_TREE_STYLE = "ObleVioStaticAssistTreeStyle";
        public const string OBLEVIO_STATIC_ASSIST_TREE_STYLE_SUPPRESSED = "ObleVioStaticAssistTreeSuppressedStyle";
        public const string OBLEVIO_STATIC_ASSIST_TREE_STYLE_WITH_CELL_BORDER = "ObleVioStaticAssistTreeStyleWithCellBorder";
        public const string OBLEVIO_STATIC_ASSIST_TREE_STYLE_GROUP_ROW = "ObleVioStaticAssistTreeStyleGroupRow";
        public const string OBLEVIO_STATIC_ASSIST_TREE_STYLE_GROUP_ROW_NOT_BOLD = "ObleVioStaticAssistTreeStyleGroupRowNotBold";
        public const string OBLEVIO_STATIC_ASSIST_TREE_STYLE_CHECKBOX_PANEL = "ObleVioStaticAssistTreeStyleCheckboxPanel";
        public const string OBLEVIO_STATIC_ASSIST_TREE_STYLE_ICON_PANEL = "ObleVioStaticAssistTreeStyleIconPanel";

        #endregion

        #region Primitive Constants

        #region Colors

        /// <summary>
        /// These fields are read from ColorScheme.CommonColors once, when the class is first
        /// initialized. They are mutable, so later assignments change what readers see, but they do
        /// not follow later ColorScheme changes.
        /// </summary>
        public static Color APP_SELECTOR_COLORS_APP_SELECTED = ColorScheme.CommonColors.Blue3;
        public static Color APP_SELECTOR_COLORS_BACKGROUND_PRIMARY = ColorScheme.CommonColors.White;
        public static Color APP_SELECTOR_COLORS_BACKGROUND_SECONDARY = ColorScheme.CommonColors.Midnight5;
        public static Color APP_SELECTOR_COLORS_TEXT_COLOR_DARK = ColorScheme.CommonColors.Midnight90;
        public static Color APP_SELECTOR_COLORS_TEXT_COLOR_DARKER = ColorScheme.CommonColors.Midnight100;
        public static Color APP_SELECTOR_COLORS_TEXT_COLOR_WHITE = ColorScheme.CommonColors.Midnight1;
        public static Color APP_SELECTOR_COLORS_TEXT_COLOR_DEFAULT = ColorScheme.CommonColors.Midnight75;
        public static Color APP_SELECTOR_COLORS_SEARCH_BOX_TEXT_COLOR = ColorScheme.CommonColors.Midnight50;
        public static Color APP_SELECTOR_COLORS_LIST_ITEM_HOVER = ColorScheme.CommonColors.Midnight10;

        #endregion

        #region Sizes

        /// <summary>
        /// Height shared by the template button layout and the DataHub service summary row, so the
        /// two lines up at 42 pixels.
        /// </summary>
        public const int TEMPLATE_BUTTON_HEIGHT = 42;

        public const int TOOLBAR_HEIGHT = 28;
        public const int TOOLBAR_BUTTON_SIZE = 20;

        /// <summary>
        /// Same height as DEFAULT_BUTTON_HEIGHT. The search box layout uses it, so it lines up with
        /// text boxes, which the default TextBox handler fixes at 24.
        /// </summary>
        public const int DEFAULT_CONTROL_HEIGHT = 24;

        /// <summary>
        /// Opacity for disabled controls, on a scale where 1 is fully opaque; at 0.5 a control is
        /// drawn at half strength.
        /// </summary>
        public const double DISABLED_CONTROL_OPACITY = 0.5;

        /// <summary>
        /// Minimum button size for the default Button handler. A short caption still yields a 75×24
        /// button, while a longer caption can grow it wider.
        /// </summary>
        public const int DEFAULT_BUTTON_WIDTH = 75;
        public const int DEFAULT_BUTTON_HEIGHT = 24;

        public const int DEFAULT_MARGIN = 6;

        #region ETO

        /// <summary>
        /// Eto treats -1 in a Size dimension as "size to content". The handlers pass it as the
        /// width to fix only the height and leave the width to the control's own content.
        /// </summary>
        private const int ETO_SIZE_TO_CONTENT = -1;

        #endregion

        #endregion

        #region Thickness

        /// <summary>
        /// Static readonly fields are initialized in textual order at type initialization, so
        /// DEFAULT_ICON_SIZE must stay declared before the fields that add to it. Moved below them,
        /// it would still read 0 at that point, and VALIDATION_CONTROL_WIDTH would come out as just
        /// 12.
        /// </summary>
        public static readonly int DEFAULT_ICON_SIZE = IconSize.Normal.ToSize().Width;
        public static readonly int ONE_AND_A_HALF_ICON_SIZE_WIDTH = IconSize.OneAndAHalf.ToSize().Width;
        /// <summary>
        /// Validation slot width is the icon plus 12 pixels of room. With a 16-pixel icon this is
        /// 28×16, and all three validation styles use it, so switching between them does not shift
        /// the layout.
        /// </summary>
        public static readonly int VALIDATION_CONTROL_WIDTH = DEFAULT_ICON_SIZE + 12;
        /// <summary>
        /// Tree row height is the icon plus 4. With a 16-pixel icon, rows are 20 pixels high.
        /// </summary>
        public static readonly int DATA_HUB_SERVICE_TREE_ITEM_HEIGHT = DEFAULT_ICON_SIZE + 4;

        /// <summary>
        /// Defaults to 1.0, meaning unscaled margins. Only code in this assembly can change it.
        /// </summary>
        public static float ControlMarginScaleFactor { get; internal set; } = 1.0f;

        public const int DATA_HUB_TREE_COLUMN_PADDING = 2;
        public const int DATA_HUB_TREE_COLUMN_TEXT_PADDING = 3;

        public const int OBLEVIO_STATIC_ASSIST_TREE_HEIGHT = 400;

        #endregion

        #region Font

        /// <summary>
        /// Null until code in this assembly assigns them. Nothing in this class reads them.
        /// </summary>
        public static Font GridFontRegular { get; internal set; }
        public static Font GridFontBold { get; internal set; }

        /// <summary>
        /// The heading size is 1.5 times the body size: 8.25 × 1.5 = 12.375. The title size is 18.
        /// </summary>
        public const float LEGACY_BODY_FONT_SIZE = 8.25f;
        public const float LEGACY_HEADING_FONT_SIZE = 12.375f;
        public const float LEGACY_TITLE_FONT_SIZE = 18f;
        /// <summary>
        /// These sizes get the float default of 0 until code in this assembly sets them.
        /// </summary>
        public static float LabelBodyFontSize { get; internal set; }
        public static float LabelHeadingFontSize { get; internal set; }
        public static float LabelTitleFontSize { get; internal set; }

        #endregion

        /// <summary>
        /// Publicly settable switch. Init does not read it, so the handlers registered here look
        /// the same either way.
        /// </summary>
        public static bool UseLegacyStyles { get; set; }

        #endregion

        /// <summary>
        /// Registers every handler in this class. The defaults go first, then the helpers run in a
        /// fixed order. A handler runs only for controls styled after it is registered, so Init has
        /// to run before those controls are built.
        /// </summary>
        public static void Init()
        {
            #region Default styles for Eto controls
            // A null key makes this the default for every Button. The height is fixed at 24 and
            // the width follows the content, but never below 75. Named Button styles such as the
            // toolbar one must undo the minimum themselves.
            Style.Add<Button>(null, button =>
            {
                button.Size = new Size(ETO_SIZE_TO_CONTENT, DEFAULT_BUTTON_HEIGHT);
                button.MinimumSize = new Size(DEFAULT_BUTTON_WIDTH, DEFAULT_BUTTON_HEIGHT);
            });

            // DropDown, TextBox and NumericStepper get the same default size, so mixed input rows
            // share the 24-pixel height of buttons.
            Style.Add<DropDown>(null, dropDown =>
            {
                dropDown.Size = new Size(ETO_SIZE_TO_CONTENT, DEFAULT_BUTTON_HEIGHT);
            });

            Style.Add<TextBox>(null, textBox =>
            {
                textBox.Size = new Size(ETO_SIZE_TO_CONTENT, DEFAULT_BUTTON_HEIGHT);
            });

            Style.Add<NumericStepper>(null, numericStepper =>
            {
                numericStepper.Size = new Size(ETO_SIZE_TO_CONTENT, DEFAULT_BUTTON_HEIGHT);
            });

            // The minimum height equals the icon size, which is also the height of the validation
            // panels. A property row therefore never collapses below its validation icon.
            Style.Add<StackLayout>(PROPERTY_SPEC_STYLE, stackLayout =>
            {
                stackLayout.MinimumSize = new Size(0, DEFAULT_ICON_SIZE);
            });

            // Removes the border from every Scrollable. CANVAS_STYLE below only adds a background
            // on top of this default.
            Style.Add<Scrollable>(null, scrollable =>
            {
                scrollable.Border = BorderType.None;
            });

            Style.Add<Scrollable>(CANVAS_STYLE, scrollable =>
            {
                scrollable.BackgroundColor = ColorScheme.Background.Light;
            });

            // SELECTOR_STYLE and TEXT_BOX_AND_BUTTON_STYLE set identical horizontal layouts with
            // 6-pixel spacing, which equals DEFAULT_MARGIN.
            Style.Add<StackLayout>(SELECTOR_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.Spacing = 6;
            });

            Style.Add<StackLayout>(TEXT_BOX_AND_BUTTON_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.Spacing = 6;
            });

            Style.Add<StackLayout>(RICH_TEXT_MESSAGE_CONTROL_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Vertical;
                stackLayout.HorizontalContentAlignment = HorizontalAlignment.Center;
                stackLayout.BackgroundColor = ColorScheme.Background.Transparent;
                stackLayout.Padding = new Padding(30);
                stackLayout.Spacing = 10;
            });

            // Search box strip: children are centered vertically with no gap between them. It has
            // 3-pixel side insets, a 24-pixel height and a content-sized width.
            Style.Add<StackLayout>(SEARCHBOX_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.VerticalContentAlignment = VerticalAlignment.Center;
                stackLayout.Spacing = 0;
                stackLayout.Padding = new Padding(3, 0, 3, 0);
                stackLayout.Size = new Size(ETO_SIZE_TO_CONTENT, DEFAULT_CONTROL_HEIGHT);
                stackLayout.BackgroundColor = ColorScheme.Background.Light;
            });

            Style.Add<StackLayout>(TOOL_WINDOW_STYLE, stackLayout =>
            {
                stackLayout.BackgroundColor = ColorScheme.Background.ToolWindow;
            });

            Style.Add<Panel>(TOOL_WINDOW_DISABLED_PANEL_STYLE, panel =>
            {
                panel.Padding = new Padding(0, 30, 0, 0);
                panel.BackgroundColor = ColorScheme.Background.ToolWindow;
            });

            Style.Add<Label>(TOOL_WINDOW_DISABLED_LABEL_STYLE, label =>
            {
                label.TextAlignment = TextAlignment.Center;
            });

            Style.Add<Panel>(PROPERTY_SPEC_LABEL_CONTAINER_STYLE, panel =>
            {
                panel.Padding = new Padding(0, 4, 0, 0);
            });

            Style.Add<Label>(PROPERTY_SPEC_LABEL_STYLE, label =>
            {
                label.Wrap = WrapMode.None;
            });

            Style.Add<Panel>(TREE_FILTER_STYLE, panel =>
            {
                panel.Padding = new Padding(4, 2, 4, 0);
                panel.BackgroundColor = ColorScheme.Background.ToolWindow;
            });

            // The three validation handlers share one size and differ in visibility and content.
            // Hidden keeps the size while invisible, and the error and warning styles swap in
            // their icon as the panel content.
            Style.Add<Panel>(VALIDATION_HIDDEN_STYLE, panel =>
            {
                panel.Visible = false;
                panel.Size = new Size(VALIDATION_CONTROL_WIDTH, DEFAULT_ICON_SIZE);
            });

            Style.Add<Panel>(VALIDATION_ERROR_STYLE, panel =>
            {
                panel.Visible = true;
                panel.Content = EtoIcons.Error;
                panel.Size = new Size(VALIDATION_CONTROL_WIDTH, DEFAULT_ICON_SIZE);
            });

            Style.Add<Panel>(VALIDATION_WARNING_STYLE, panel =>
            {
                panel.Visible = true;
                panel.Content = EtoIcons.Warning;
                panel.Size = new Size(VALIDATION_CONTROL_WIDTH, DEFAULT_ICON_SIZE);
            });

            Style.Add<NumericStepper>(NUMERIC_STEPPER_EDITABLE_STYLE, numericStepper =>
            {
                numericStepper.BackgroundColor = ColorScheme.Background.Light;
            });

            Style.Add<NumericStepper>(NUMERIC_STEPPER_READONLY_STYLE, numericStepper =>
            {
                numericStepper.BackgroundColor = ColorScheme.Background.Disabled;
            });

            // Default for every Spinner: a fixed 25×25 size, enabled. In Eto, Enabled is what runs
            // a Spinner's animation.
            Style.Add<Spinner>(null, spinner =>
            {
                spinner.Size = new Size(25, 25);
                spinner.Enabled = true;
            });

            // A one-pixel-high, content-wide bar in the border color, drawn as a horizontal rule.
            Style.Add<Panel>(HORIZONTAL_BORDER_STYLE, panel =>
            {
                panel.Size = new Size(ETO_SIZE_TO_CONTENT, 1);
                panel.BackgroundColor = ColorScheme.Border.Default;
            });

            // A one-pixel padding around the child leaves a one-pixel frame of the border color
            // showing, as long as the child paints its own background.
            Style.Add<Panel>(DEFAULT_BORDER_STYLE, panel =>
            {
                panel.BackgroundColor = ColorScheme.Border.Default;
                panel.Padding = new Padding(1);
            });

            Style.Add<ImageView>(DEFAULT_ICON_SIZE_STYLE, imageView =>
            {
                imageView.Size = new Size(DEFAULT_ICON_SIZE, DEFAULT_ICON_SIZE);
            });

            // Row layout with a hand cursor, paired with the link text color and the icon panel's
            // 6-pixel left gap below.
            Style.Add<StackLayout>(LINK_BUTTON_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.Cursor = Cursors.Pointer;
            });

            Style.Add<Label>(LINK_BUTTON_TEXT_STYLE, label =>
            {
                label.TextColor = ColorScheme.Text.Link;
            });

            Style.Add<Panel>(LINK_BUTTON_ICON_STYLE, panel =>
            {
                panel.Padding = new Padding(6, 0, 0, 0);
            });

            Style.Add<GridView>(GRID_VIEW_STYLE, gridView =>
            {
                gridView.GridLines = GridLines.Both;
                gridView.BackgroundColor = ColorScheme.Background.Grid;
            });

            // With the image overlaid on a transparent background, the button shows as a bare
            // clickable icon inside a grid cell.
            Style.Add<Button>(ICON_BUTTON_CELL_STYLE, button =>
            {
                button.ImagePosition = ButtonImagePosition.Overlay;
                button.BackgroundColor = ColorScheme.Background.Transparent;
                button.Cursor = Cursors.Pointer;
            });

            Style.Add<Panel>(TABBED_EDITOR_STYLE, panel =>
            {
                panel.BackgroundColor = ColorScheme.Background.TabbedEditor;
            });
            #endregion

            // Named styles are split across helpers that all run during Init. Each registers
            // handlers only under its own keys, so their order here does not change the result.
            InitToolBarStyles();
            InitDataHubStyles();
            InitPerformanceBotStyles();
            InitAppSelectorStyling();
        }

        /// <summary>
        /// Toolbar handlers. The bar height (28) and button size (20) come from the shared size
        /// constants, so changing those resizes every toolbar piece together.
        /// </summary>
        private static void InitToolBarStyles()
        {
            #region Toolbar styles
            Style.Add<StackLayout>(TOOLBAR_STYLE, stackLayout =>
            {
                stackLayout.VerticalContentAlignment = VerticalAlignment.Center;
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.BackgroundColor = ColorScheme.Background.Toolbar;
                stackLayout.Padding = new Padding(2, 0);
                stackLayout.Height = TOOLBAR_HEIGHT;
            });

            Style.Add<Button>(TOOLBAR_BUTTON_STYLE, button =>
            {
                // Clears the 75×24 minimum that the default Button handler sets. If that minimum
                // stayed, it would keep toolbar buttons at 24 high despite the 20-pixel height set
                // next.
                button.MinimumSize = Size.Empty;
                button.Height = TOOLBAR_BUTTON_SIZE;
                button.BackgroundColor = ColorScheme.Background.Transparent;
            });

            Style.Add<Panel>(TOOLBAR_ICON_STYLE, panel =>
            {
                panel.Width = TOOLBAR_BUTTON_SIZE;
                panel.Height = TOOLBAR_BUTTON_SIZE;
                // Centers the icon in the 20-pixel square. With a 16-pixel icon, (20 − 16) / 2 = 2
                // on every side. Integer division drops a leftover pixel for an odd difference,
                // and an icon wider than 20 would give negative padding.
                panel.Padding = new Padding((TOOLBAR_BUTTON_SIZE - DEFAULT_ICON_SIZE) / 2);
            });

            Style.Add<Panel>(TOOLBAR_SEPARATOR_STYLE, panel =>
            {
                // A new inner Panel is created each time the handler runs, so every separator owns
                // its own colored child. The 5-pixel width minus 2 + 2 padding leaves a 1-pixel
                // line. The 20-pixel height minus 4 + 4 leaves it 12 pixels tall.
                panel.Content = new Panel { BackgroundColor = ColorScheme.Border.ToolbarSeparator };
                panel.Padding = new Padding(2, 4);
                panel.Size = new Size(4 + 1, TOOLBAR_BUTTON_SIZE);
            });
            #endregion
        }

        /// <summary>
        /// DataHub handlers. Several of them reuse TEMPLATE_BUTTON_HEIGHT, TOOLBAR_BUTTON_SIZE and
        /// the icon sizes, so their rows align with the template buttons and toolbar.
        /// </summary>
        private static void InitDataHubStyles()
        {
            #region DataHub styles
            Style.Add<StackLayout>(DATA_HUB_SEARCH_BOX_STYLE, stackLayout =>
            {
                stackLayout.Padding = new Padding(4, 2, 4, 0);
                stackLayout.Orientation = Orientation.Horizontal;
            });

            Style.Add<Panel>(DATA_HUB_SECTION_HEADER_PANEL_STYLE, panel =>
            {
                panel.Padding = new Padding(0, 8, 0, 8);
            });

            Style.Add<Label>(DATA_HUB_SECTION_HEADER_TITLE_STYLE, label =>
            {
                label.Font = SystemFonts.Bold();
            });

            Style.Add<Panel>(DATA_HUB_SPINNER_STYLE, panel =>
            {
                panel.Padding = new Padding(30);
            });

            Style.Add<StackLayout>(DATA_HUB_TOOL_WINDOW_STYLE, stackLayout =>
            {
                stackLayout.BackgroundColor = ColorScheme.Background.Toolbar;
                stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            });

            Style.Add<StackLayout>(DATA_HUB_CONTENT_STYLE, stackLayout =>
            {
                stackLayout.BackgroundColor = ColorScheme.Background.Light;
                stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            });

            Style.Add<StackLayout>(DATA_HUB_NO_ACCESS_CONTENT_STYLE, stackLayout =>
            {
                stackLayout.BackgroundColor = ColorScheme.Background.ToolWindow;
                stackLayout.Padding = new Padding(0, 0, 0, 0);
                stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            });

            Style.Add<StackLayout>(DATA_HUB_NO_ACCESS_CLOSE_BUTTON_CONTAINER_STYLE, stackLayout =>
            {
                stackLayout.BackgroundColor = ColorScheme.Background.ToolWindow;
                // The bottom padding reuses TOOLBAR_BUTTON_SIZE, giving a 20-pixel gap under the
                // centered close button.
                stackLayout.Padding = new Padding(0, 0, 0, TOOLBAR_BUTTON_SIZE);
                stackLayout.HorizontalContentAlignment = HorizontalAlignment.Center;
            });

            Style.Add<Button>(DATA_HUB_NO_ACCESS_CLOSE_BUTTON_STYLE, button =>
            {
                button.BackgroundColor = ColorScheme.Background.Transparent;
            });

            Style.Add<StackLayout>(DATA_HUB_SERVICE_HEADER_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.VerticalContentAlignment = VerticalAlignment.Center;
                stackLayout.Padding = new Padding(0, 5, 8, 3);
            });

            Style.Add<StackLayout>(DATA_HUB_SERVICE_SUMMARY_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.VerticalContentAlignment = VerticalAlignment.Center;
                stackLayout.Height = TEMPLATE_BUTTON_HEIGHT;
            });

            Style.Add<StackLayout>(TEMPLATE_BUTTON_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.VerticalContentAlignment = VerticalAlignment.Center;
                stackLayout.Spacing = 8;
                stackLayout.Padding = new Padding(11, 0, 11, 0);
                stackLayout.BackgroundColor = ColorScheme.Background.Light;
                stackLayout.Height = TEMPLATE_BUTTON_HEIGHT;
            });

            Style.Add<StackLayout>(DATA_HUB_SERVICE_CONTROL_CONTENT_STYLE, stackLayout =>
            {
                stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                stackLayout.VerticalContentAlignment = VerticalAlignment.Center;
                stackLayout.Padding = new Padding(0, 0, 0, 3);
            });

            Style.Add<Label>(DATA_HUB_SERVICE_HEADER_TITLE_STYLE, label =>
            {
                label.Font = SystemFonts.Bold();
                label.Wrap = WrapMode.None;
            });

            Style.Add<Label>(DATA_HUB_SERVICE_HEADER_INFO_STYLE, label =>
            {
                // Uses the message font at the bold font's size. The info text then matches the
                // bold title's size without taking its weight from the bold font.
                var boldFontSize = SystemFonts.Bold().Size;
                label.Font = new Font(SystemFont.Message, boldFontSize);
                label.TextColor = ColorScheme.Text.Secondary;
                label.Wrap = WrapMode.None;
            });

            Style.Add<ImageView>(ONE_AND_A_HALF_ICON_STYLE, imageView =>
            {
                imageView.Size = IconSize.OneAndAHalf.ToSize();
            });

            Style.Add<ImageView>(DOUBLE_ICON_STYLE, imageView =>
            {
                imageView.Size = IconSize.Double.ToSize();
            });

            Style.Add<Panel>(DATA_HUB_LEFT_PADDING_STYLE, panel =>
            {
                panel.Padding = new Padding(8, 0, 0, 0);
            });

            Style.Add<Panel>(DATA_HUB_SERVICE_TREE_STYLE, panel =>
            {
                panel.Padding = new Padding(10, 0, 4, 0);
            });

            Style.Add<StackLayout>(DATA_HUB_SERVICE_SHOW_ALL_STYLE, stackLayout =>
            {
                // The left inset is 12 plus a 16-pixel arrow width, 28 pixels in total. This lines
                // the row up past where an expander arrow sits.
                var arrowWidth = 16;
                stackLayout.Padding = new Padding(12 + arrowWidth, 0, 0, 0);
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.VerticalContentAlignment = VerticalAlignment.Center;
            });

            Style.Add<Label>(DATA_HUB_SERVICE_SHOW_ALL_Label_STYLE, label =>
            {
                label.Font = new Font(SystemFont.Message);
                label.TextColor = ColorScheme.Text.Secondary;
            });

            Style.Add<Label>(RICH_TEXT_MESSAGE_CONTROL_TITLE_STYLE, label =>
            {
                label.Font = SystemFonts.Bold();
            });

            Style.Add<StackLayout>(DATA_HUB_POPUP_STYLE, stackLayout =>
            {
                stackLayout.Spacing = 10;
                stackLayout.Padding = new Padding(16);
                stackLayout.BackgroundColor = ColorScheme.Background.Light;
            });

            Style.Add<StackLayout>(DATA_HUB_POPUP_BANNER_STYLE, stackLayout =>
            {
                stackLayout.Spacing = 8;
                stackLayout.Padding = new Padding(8);
                stackLayout.VerticalContentAlignment = VerticalAlignment.Center;
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.BackgroundColor = ColorScheme.Background.Tag;
            });

            Style.Add<Panel>(DATA_HUB_POPUP_ICON_STYLE, panel =>
            {
                // A square of the one-and-a-half icon width plus 8. The 8-pixel right padding
                // leaves a content width equal to the icon width. Only the width from IconSize is
                // used, for both dimensions.
                panel.Size = new Size(ONE_AND_A_HALF_ICON_SIZE_WIDTH + 8, ONE_AND_A_HALF_ICON_SIZE_WIDTH + 8);
                panel.Padding = new Padding(0, 0, 8, 0);
            });

            Style.Add<StackLayout>(DATA_HUB_POPUP_PROPERTY_STYLE, layout =>
            {
                layout.Orientation = Orientation.Horizontal;
                layout.Spacing = 4;
            });

            Style.Add<StackLayout>(DATA_HUB_TREE_COLUMN_STYLE, layout =>
            {
                layout.Orientation = Orientation.Horizontal;
                layout.HorizontalContentAlignment = HorizontalAlignment.Left;
                layout.VerticalContentAlignment = VerticalAlignment.Center;
                layout.Padding = new Padding(DATA_HUB_TREE_COLUMN_PADDING, 0);
            });

            // Applies exactly the same layout as DATA_HUB_TREE_COLUMN_STYLE, with a 2-pixel
            // horizontal inset.
            Style.Add<StackLayout>(DATA_HUB_TREE_COLUMN_UNSUPPORTED_STYLE, layout =>
            {
                layout.Orientation = Orientation.Horizontal;
                layout.HorizontalContentAlignment = HorizontalAlignment.Left;
                layout.VerticalContentAlignment = VerticalAlignment.Center;
                layout.Padding = new Padding(DATA_HUB_TREE_COLUMN_PADDING, 0);
            });

            Style.Add<Panel>(DATA_HUB_POPUP_TAG_STYLE, panel =>
            {
                panel.Padding = new Padding(6, 4, 6, 4);
                panel.BackgroundColor = ColorScheme.Background.Tag;
            });
            #endregion
        }

        /// <summary>
        /// Tree styles for the OBLEVIO keys. OBLEVIO_STATIC_ASSIST_TREE_STYLE is registered for
        /// both Panel and Label. Because handlers are matched by control type as well as key, a
        /// Panel with that key gets the padding and a Label gets the transparent background and
        /// default font.
        /// </summary>
        private static void InitPerformanceBotStyles()
        {
            Style.Add<Panel>(OBLEVIO_STATIC_ASSIST_TREE_STYLE, panel =>
            {
                panel.Padding = new Padding(10, 0, 4, 0);
            });

            Style.Add<Label>(OBLEVIO_STATIC_ASSIST_TREE_STYLE_GROUP_ROW, label =>
            {
                label.BackgroundColor = ColorScheme.Background.Transparent;
                label.Font = SystemFonts.Bold();
            });

            Style.Add<Label>(OBLEVIO_STATIC_ASSIST_TREE_STYLE_GROUP_ROW_NOT_BOLD, label =>
            {
                label.BackgroundColor = ColorScheme.Background.Transparent;
                label.Font = SystemFonts.Default();
            });

            // Same as the plain tree label, except that the text takes ColorScheme's
            // suppressed-recommendation color.
            Style.Add<Label>(OBLEVIO_STATIC_ASSIST_TREE_STYLE_SUPPRESSED, label =>
            {
                label.BackgroundColor = ColorScheme.Background.Transparent;
                label.Font = SystemFonts.Default();
                label.TextColor = ColorScheme.Text.SuppressedPerformanceBotRecommendation;
            });

            Style.Add<Label>(OBLEVIO_STATIC_ASSIST_TREE_STYLE, label =>
            {
                label.BackgroundColor = ColorScheme.Background.Transparent;
                label.Font = SystemFonts.Default();
            });

            Style.Add<Label>(OBLEVIO_STATIC_ASSIST_PANEL_TREE_STYLE, label =>
            {
                label.BackgroundColor = ColorScheme.Background.Transparent;
                label.Font = SystemFonts.Default();
            });

            Style.Add<Panel>(OBLEVIO_STATIC_ASSIST_TREE_STYLE_CHECKBOX_PANEL, panel =>
            {
                panel.Padding = new Padding(0, 3);
            });

            Style.Add<Panel>(OBLEVIO_STATIC_ASSIST_TREE_STYLE_ICON_PANEL, panel =>
            {
                // The panel is sized to the icon plus its padding. Horizontal is 2 + 1 = 3 and
                // Vertical is 3 + 2 = 5, so a 16-pixel icon gives a 19×21 panel that still leaves
                // a 16×16 content area.
                var padding = new Padding(2, 3, 1, 2);
                panel.Size = new Size(DEFAULT_ICON_SIZE + padding.Horizontal, DEFAULT_ICON_SIZE + padding.Vertical);
                panel.Padding = padding;
            });
        }

        private static void InitAppSelectorStyling()
        {
        }
    }
}

/*
 * Registers Eto styles for the button controls: a default look for every ImageActionButton and
 * every Button, and named styles for action buttons, for link buttons built from a StackLayout,
 * Label and Panel, and for template-button rows. Init has to run before controls that use these
 * styles are created, because it only registers handlers and Eto runs them when a control is
 * styled. The attribute gives the class a priority of the largest int value. The string constants
 * are the keys controls set as their Style, and the size constants are shared between the style
 * handlers.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Eto;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Controls.Buttons
{
    [StylesInitializer(priority: 2147483647)]
    public static class ButtonStyling
    {
        /// <summary>
        /// Style keys: a control opts in by setting its Style to one of these strings, which must
        /// match the key passed to Style.Add exactly.
        /// </summary>
        public const string FOCUSABLE_PANEL_STYLE = "FocusablePanelStyle";
        public const string HELP_BUTTON_STYLE = "HelpButtonStyle";
        public const string LINK_BUTTON_STYLE = "LinkButtonStyle";
        public const string LINK_BUTTON_TEXT_STYLE = "LinkButtonTextStyle";
        public const string LINK_BUTTON_ICON_STYLE = "LinkButtonIconStyle";
        public const string SPLIT_BUTTON_ACTION_STYLE = "SplitButtonActionStyle";
        public const string SPLIT_BUTTON_DEFAULT_ACTION_STYLE = "SplitButtonDefaultActionStyle";
        public const string SPLIT_BUTTON_MENU_STYLE = "SplitButtonMenuStyle";
        public const string SPLIT_BUTTON_CONTEXT_MENU_STYLE = "SplitButtonContextMenuStyle";
        public const string TEMPLATE_BUTTON_STYLE = "TemplateButtonStyle";

        internal const string ACTION_BUTTON_DEFAULT_STYLE = "ActionButtonDefaultStyle";

        /// <summary>
        /// Shared by the ImageActionButton preview and every ActionButton state image, so both draw
        /// their icons at 16 by 16.
        /// </summary>
        internal static readonly Size ActionButtonImageSize = new Size(16, 16);

        /// <summary>
        /// Used as the minimum height of styled action buttons and as both the fixed and the
        /// minimum height of every Button.
        /// </summary>
        public const int ACTION_BUTTON_HEIGHT = 24;
        public const int TEMPLATE_BUTTON_HEIGHT = 42;

        /// <summary>
        /// Resolved from the service locator on the first Value access, inside the ActionButton
        /// handler when such a control is first styled, so Init itself never touches the container.
        /// </summary>
        private static readonly Lazy<IImageEditor> imageEditor = new Lazy<IImageEditor>(DIContainer.ServiceLocator.ObsoleteResolve<IImageEditor>);

        public static void Init()
        {
            // A null key applies this handler to every ImageActionButton, not only to those that
            // name a style.
            Style.Add<ImageActionButton>(null, imageActionButton =>
            {
                imageActionButton.PreviewImageSize = ActionButtonImageSize;
                imageActionButton.PreviewImagePadding = new PaddingF(4, 4);
            });

            Style.Add<ActionButton>(ACTION_BUTTON_DEFAULT_STYLE, actionButton =>
            {
                // Gives every state the same right-side kebab icon layout first; the per-state
                // assignments below then override only what differs.
                actionButton.ForAllStates(state =>
                {
                    state.BorderThickness = 1;
                    state.Image = EtoIcons.KebabDefault;
                    state.ImagePosition = ButtonImagePosition.Right;
                    state.ImageOffset = 5;
                    state.ImageSize = ActionButtonImageSize;
                }, true);

                actionButton.CornerRadius = 2;

                actionButton.DefaultState.BackgroundColor = ColorScheme.Controls.ActionButton.Background.Default;
                actionButton.DefaultState.BorderColor = ColorScheme.Controls.ActionButton.Border.Default;
                actionButton.DefaultState.TextColor = ColorScheme.Controls.ActionButton.Text.Default;
                actionButton.DisabledState.BackgroundColor = ColorScheme.Controls.ActionButton.Background.Disabled;
                actionButton.DisabledState.BorderColor = ColorScheme.Controls.ActionButton.Border.Disabled;
                actionButton.DisabledState.TextColor = ColorScheme.Controls.ActionButton.Text.Disabled;
                // Replaces the icon set by ForAllStates with a semi-transparent copy, so the
                // disabled state shows the same icon faded.
                actionButton.DisabledState.Image = imageEditor.Value.MakeSemiTransparent(EtoIcons.KebabDefault);
                // Pressed reuses the hover background but takes the focus border colour.
                actionButton.PressedState.BackgroundColor = ColorScheme.Controls.ActionButton.Background.MouseOver;
                actionButton.PressedState.BorderColor = ColorScheme.Controls.ActionButton.Border.Focus;
                actionButton.PressedState.TextColor = ColorScheme.Controls.ActionButton.Text.Default;
                actionButton.HoverState.BackgroundColor = ColorScheme.Controls.ActionButton.Background.MouseOver;
                actionButton.HoverState.BorderColor = ColorScheme.Controls.ActionButton.Border.MouseOver;
                actionButton.HoverState.TextColor = ColorScheme.Controls.ActionButton.Text.Default;
                actionButton.FocusState.BackgroundColor = ColorScheme.Controls.ActionButton.Background.Focus;
                actionButton.FocusState.BorderColor = ColorScheme.Controls.ActionButton.Border.Focus;
                actionButton.FocusState.TextColor = ColorScheme.Controls.ActionButton.Text.Default;

                actionButton.MinimumSize = new Size(0, ACTION_BUTTON_HEIGHT);
                actionButton.TextAlignment = FormattedTextAlignment.Left;
                actionButton.TextOffset = 6;
                actionButton.Font = FontScheme.Normal12px;
            });

            Style.Add<Button>(null, button =>
            {
                // Width -1 lets Eto size the button to its content, the minimum keeps it at least
                // 75 wide, and the height is pinned at 24.
                button.Size = new Size(-1, ACTION_BUTTON_HEIGHT);
                button.MinimumSize = new Size(75, ACTION_BUTTON_HEIGHT);
                // Text starts in the default colour whatever the initial Enabled value is; the
                // handler below changes it only when Enabled later changes.
                button.TextColor = ColorScheme.Controls.Button.TextDefault;

                // Each styled button gets its own handler that captures that button, choosing the
                // disabled colour when Enabled becomes false and the default colour when it
                // becomes true.
                button.EnabledChanged += (s, e) =>
                    button.TextColor = button.Enabled ? ColorScheme.Controls.Button.TextDefault : ColorScheme.Controls.Button.TextDisabled;
            });

            Style.Add<StackLayout>(LINK_BUTTON_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                // The pointer cursor over the whole row signals that it is clickable like a link.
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

            Style.Add<StackLayout>(TEMPLATE_BUTTON_STYLE, (stackLayout) =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.VerticalContentAlignment = VerticalAlignment.Top;
                stackLayout.Spacing = 8;
                // Template rows are fixed at 42 high, with 11 pixels of padding on each side and 8
                // between children, and are top-aligned so shorter children sit at the top.
                stackLayout.Padding = new Padding(11, 0, 11, 0);
                stackLayout.BackgroundColor = ColorScheme.Background.Default;
                stackLayout.Height = TEMPLATE_BUTTON_HEIGHT;
            });
        }
    }
}

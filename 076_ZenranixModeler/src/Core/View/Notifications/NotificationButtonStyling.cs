/*
 * Registers two named Eto styles, primary and secondary, that give notification buttons their
 * size, font, corners and per-state colours. Each style reads its button's width from the
 * INotificationButtonViewModel held in the button's Tag, so the Tag has to be set before a style
 * is applied. Both styles first set values shared by every state through ForAllStates and then
 * override single states. That order lets the later disabled-state assignments replace the shared
 * text colour.
 */
using Eto;
using Eto.Drawing;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.Notifications
{
    [StylesInitializer(int.MaxValue)]
    public static class NotificationButtonStyling
    {
        /// <summary>
        /// These names are the keys passed to Style.Add in Init. A button gets one of these looks
        /// only when its style is set to one of these names.
        /// </summary>
        internal const string PRIMARY_BUTTON_STYLE = "PrimaryButtonStyle";
        internal const string SECONDARY_BUTTON_STYLE = "SecondaryButtonStyle";
        /// <summary>
        /// Widths in pixels chosen by NotificationButtonSize in GetButtonWidth. All sizes share the
        /// same height and corner radius.
        /// </summary>
        private const int SMALL_BUTTON_WIDTH = 60;
        private const int MEDIUM_BUTTON_WIDTH = 90;
        private const int LARGE_BUTTON_WIDTH = 120;
        private const int BUTTON_HEIGHT = 26;
        private const int CORNER_RADIUS = 4;

        /// <summary>
        /// Read each time a style is applied, so every button takes whatever FontScheme.Normal12px
        /// returns at that moment.
        /// </summary>
        private static Font ButtonFont
        {
            get
            {
                return FontScheme.Normal12px;
            }
        }

        public static void Init()
        {
            // The primary style sets no border, so it relies on background colours alone. The
            // width line after SetButtonWidth assigns the same value that SetButtonWidth has
            // already set.
            Style.Add<CustomStateButton>(PRIMARY_BUTTON_STYLE, primaryButton =>
            {
                SetButtonWidth(primaryButton);
                primaryButton.Width = GetButtonWidth(((INotificationButtonViewModel) primaryButton.Tag).Size);
                primaryButton.Height = BUTTON_HEIGHT;
                primaryButton.CornerRadius = CORNER_RADIUS;
                primaryButton.Font = ButtonFont;
                // This runs before the per-state lines below, so the disabled text colour set
                // afterwards replaces this shared default for that one state.
                primaryButton.ForAllStates(s => s.TextColor = ColorScheme.Notification.Text.ButtonDefault, true);

                primaryButton.DisabledState.BackgroundColor = ColorScheme.Notification.Background.PrimaryButtonDisabled;
                primaryButton.DisabledState.TextColor = ColorScheme.Notification.Text.PrimaryButtonDisabled;

                primaryButton.PressedState.BackgroundColor = ColorScheme.Notification.Background.PrimaryButtonPressed;
                primaryButton.HoverState.BackgroundColor = ColorScheme.Notification.Background.PrimaryButtonHover;
                // Focus uses the default background, so a focused button that is neither hovered
                // nor pressed looks the same as an idle one.
                primaryButton.FocusState.BackgroundColor = ColorScheme.Notification.Background.PrimaryButtonDefault;
                primaryButton.DefaultState.BackgroundColor = ColorScheme.Notification.Background.PrimaryButtonDefault;
            });
            Style.Add<CustomStateButton>(SECONDARY_BUTTON_STYLE, secondaryButton =>
            {
                SetButtonWidth(secondaryButton);
                secondaryButton.Height = BUTTON_HEIGHT;
                secondaryButton.CornerRadius = CORNER_RADIUS;
                secondaryButton.Font = ButtonFont;
                // Every state gets a 1-pixel border and the default text and border colours. Only
                // the disabled state then overrides text and border colour.
                secondaryButton.ForAllStates(s =>
                {
                    s.BorderThickness = 1;
                    s.TextColor = ColorScheme.Notification.Text.ButtonDefault;
                    s.BorderColor = ColorScheme.Notification.Border.SecondaryButtonDefault;
                }, true);

                secondaryButton.DisabledState.BackgroundColor = ColorScheme.Notification.Background.SecondaryButtonDisabled;
                secondaryButton.DisabledState.TextColor = ColorScheme.Notification.Text.SecondaryButtonDisabled;
                secondaryButton.DisabledState.BorderColor = ColorScheme.Notification.Border.SecondaryButtonDisabled;

                secondaryButton.PressedState.BackgroundColor = ColorScheme.Notification.Background.SecondaryButtonPressed;
                secondaryButton.HoverState.BackgroundColor = ColorScheme.Notification.Background.SecondaryButtonHover;
                secondaryButton.FocusState.BackgroundColor = ColorScheme.Notification.Background.SecondaryButtonDefault;
                secondaryButton.DefaultState.BackgroundColor = ColorScheme.Notification.Background.SecondaryButtonDefault;
            });
        }

        /// <summary>
        /// The cast fails with InvalidCastException when the Tag holds another type. A null Tag
        /// casts to null, and reading Size then throws NullReferenceException.
        /// </summary>
        private static void SetButtonWidth(CustomStateButton customStateButton)
        {
            var size = ((INotificationButtonViewModel) customStateButton.Tag).Size;
            customStateButton.Width = GetButtonWidth(size);
        }

        /// <summary>
        /// Values outside the three listed fall back to medium. For example,
        /// (NotificationButtonSize)7 gives 90 pixels, the same as Medium.
        /// </summary>
        private static int GetButtonWidth(NotificationButtonSize size)
        {
            switch (size)
            {
                case NotificationButtonSize.Large: return LARGE_BUTTON_WIDTH;
                case NotificationButtonSize.Medium: return MEDIUM_BUTTON_WIDTH;
                case NotificationButtonSize.Small: return SMALL_BUTTON_WIDTH;
                default: return MEDIUM_BUTTON_WIDTH;
            }
        }
    }
}

/*
 * Shows an error icon beside a word-wrapped, localized message saying the container is broken
 * until restart, and sets that as the panel's content. Subclasses call ShowErrorContent. When
 * reloading is allowed it returns at once and leaves Content unchanged.
 */
using Eto.Forms;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View
{
    public class ErrorContentControl : Panel
    {
        private const int SPACING = 10;

        protected void ShowErrorContent(string containerType, bool allowsReloading, string? contentDescription = null)
        {
            if (allowsReloading)
            {
                return;
            }

            var image = EtoIcons.Error;
            // Without a supplied description, the message opens with a localized "This
            // <containerType>". The second placeholder always gets containerType.
            var description = contentDescription ?? Localizations.I18n("This {0}", containerType);
            var text = Localizations.I18n(
                "{0} encountered an error and it is now in a broken state.\n\nThis {1} will not be available until you restart Studio Pro.",
                description, containerType);

            var errorLabel = new Label
            {
                Text = text,
                Wrap = WrapMode.Word
            };

            // Inner row: the icon is pinned to the top, and the label gets Expand so it takes the
            // rest of the width beside the icon.
            StackLayout content = new StackLayout
            {
                Orientation = Orientation.Horizontal,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Top,
                Padding = SPACING,
                Spacing = SPACING,

                Items =
                {
                    new StackLayoutItem { Control = image, VerticalAlignment = VerticalAlignment.Top },
                    new StackLayoutItem {Control = errorLabel, VerticalAlignment = VerticalAlignment.Top, Expand = true}
                }
            };

            // The padded row is wrapped in an outer horizontal layout with Expand, so it stretches
            // across the panel instead of sizing to its content.
            Content = new StackLayout
            {
                Orientation = Orientation.Horizontal,
                VerticalContentAlignment = VerticalAlignment.Top,
                Items =
                {
                    new StackLayoutItem { Control = content, Expand = true }
                }
            };
        }
    }
}

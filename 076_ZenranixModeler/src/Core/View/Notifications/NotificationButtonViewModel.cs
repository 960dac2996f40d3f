/*
 * An immutable holder for a notification button's action, text, size and type, checked once when
 * it is built.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.Notifications
{
    public class NotificationButtonViewModel : INotificationButtonViewModel
    {
        public NotificationButtonViewModel([NotNull]Action action, LocalizableString text, NotificationButtonSize size, NotificationButtonType type)
        {
            // The text is validated first, so a call with both a bad text and a null action fails
            // on the text.
            ValidateMore.LocalizableStringArgument(text, nameof(text));
            
            // [NotNull] only annotates the parameter, so this explicit check is what actually
            // rejects a null action.
            Action = action ?? throw new ArgumentNullException(nameof(action));
            Text = text;
            Size = size;
            Type = type;
        }

        public Action Action { get; }
        public LocalizableString Text { get; }
        public NotificationButtonSize Size { get; }
        public NotificationButtonType Type { get; }
    }
}

/*
 * Builds the resizable "Oops!" dialog for one exception. From top to bottom, the layout holds a
 * header with a double-size error icon and the exception message, a read-only wrapped text area
 * with the full exception text that takes the spare height, and a right-aligned button row. The
 * constructor passes null for both the body's tab control and the extra button, so the text area
 * and the Copy details and Close buttons are what appear. Close is made the default button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Theming;
using Icon = Zenranix.Modeler.Theming.Icon;

namespace Zenranix.Modeler.ExceptionHandling
{
    public class UnhandledExceptionForm : DialogBase
    {
        /// <summary>
        /// MARGIN sets the outer padding, the spacing between items and the gaps between buttons.
        /// The header doubles it to 12 for the space between icon and text.
        /// </summary>
        private const int MARGIN = 6;

        public override bool CanBeOwner => true;

        public override bool SendAnalyticsEventOnOpen => false;

        public UnhandledExceptionForm(Exception exception)
        {
            Title = "Oops!";
            Resizable = true;
            Maximizable = true;
            MinimumSize = new Size(400, 400);
            ShowInTaskbar = true;

            var defaultStackLayout = new StackLayout
            {
                Padding = new Padding(MARGIN),
                Spacing = MARGIN,
                HorizontalContentAlignment = HorizontalAlignment.Stretch
            };
            // Sets the starting layout size to 650 by 500, larger than the 400 by 400 minimum, so
            // the stack trace has room.
            defaultStackLayout.Size = new Size(650, 500);

            StackLayout defaultLayout = defaultStackLayout;
            var icon = new Icon(EtoIcons.Error, IconSize.Double);
            // Two newlines place the exception message one blank line below the fixed header
            // sentence.
            string extraHeaderText = Environment.NewLine + Environment.NewLine + exception.Message;
            defaultLayout.Items.Add(CreateHeader(icon, extraHeaderText));
            // The body item expands, so resizing the dialog grows the text area rather than the
            // header or buttons.
            defaultLayout.Items.Add(new StackLayoutItem(CreateBody(exception, null), true));
            defaultLayout.Items.Add(CreateButtons(exception, this, null));

            Content = defaultLayout;
        }

        private static StackLayout CreateHeader(Icon icon, string extraHeaderText)
        {
            string headerMessage = "Something went wrong in Zenranix Studio Pro." + extraHeaderText;
            var layout = new StackLayout
            {
                Orientation = Orientation.Horizontal,
                Spacing = MARGIN * 2,
                Padding = new Padding(MARGIN),
                Items = {new ImageView {Image = icon.Image, Size = new Size(icon.DisplayWidth, icon.DisplayHeight)}, new StackLayoutItem(new Label { Text = headerMessage }, expand: true)}
            };

            return layout;
        }

        private static Control CreateBody(Exception exception, [CanBeNull] TabControl tabControl)
        {
            // Uses the tab control when one is given, and otherwise builds the plain exception
            // text area.
            return tabControl ?? CreateExceptionTextArea(exception);
        }

        private static Control CreateExceptionTextArea(Exception exception)
        {
            string exceptionText = GetExceptionText(exception);

            // The text is read-only and wrapped, with the caret placed at the start of the text.
            return new TextArea
            {
                Text = exceptionText,
                ReadOnly = true,
                Wrap = true,
                CaretIndex = 0,
            };
        }

        private static string GetExceptionText(Exception exception)
        {
            string exceptionText = exception.ToString();

            if (exception is ReflectionTypeLoadException loadException)
            {
                // Appends each distinct loader message after a "--- LoaderException ---" separator
                // line. Two loader exceptions with the same message produce a single block.
                exceptionText += loadException.LoaderExceptions.Select(e => e.Message).Distinct().Aggregate("", (current, message) => current + Environment.NewLine + "--- LoaderException ---" + Environment.NewLine + message);
            }

            return exceptionText;
        }

        private static Control CreateButtons(Exception exception, Dialog dialog, [CanBeNull] Button extraButton)
        {
            // Buttons
            var closeButton = new Button { Text = "Close", Command = GetCloseCommand(dialog) };
            var copyToClipboardButton = new Button { Text = "Copy details", Command = GetCopyCommand(exception), Width = 100 };

            // The order is copy then close. An extra button is inserted at index 1 so it sits
            // between them.
            var buttons = new List<Button> {copyToClipboardButton, closeButton};
            if (extraButton != null)
            {
                buttons.Insert(1, extraButton);
            }

            var buttonLayout = new StackLayout { Orientation = Orientation.Horizontal };
            // The empty expanding item absorbs the free width, pushing the buttons to the right
            // edge.
            buttonLayout.Items.Add(new StackLayoutItem { Expand = true});

            foreach (Button button in buttons)
            {
                buttonLayout.Items.Add(button);
                // Adds a MARGIN-wide spacer after every button except the last. IndexOf finds the
                // right slot because each button is a distinct instance.
                if (buttons.IndexOf(button) < buttons.Count - 1)
                {
                    buttonLayout.Items.Add(new Panel { Width = MARGIN });
                }
            }

            // Set the default action to the close button (would otherwise be copy to clipboard button, since it's added first)
            dialog.DefaultButton = closeButton;

            return buttonLayout;
        }

        private static Command GetCloseCommand(Dialog dialog)
        {
            return new Command((s, e) => dialog.Close());
        }

        private static Command GetCopyCommand(Exception exception)
        {
            // Copies exception.ToString(), which excludes the loader-exception blocks that
            // GetExceptionText adds to the text area.
            return new Command((s, e) => Clipboard.Instance.Text = exception.ToString());
        }
    }
}

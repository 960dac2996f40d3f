/*
 * Builds a dialog form on each Show call from the message, the icon and the button definitions
 * collected through AddButton. Show lays out the icon and the wrapped text, adds one button per
 * definition, blocks until the form closes, and returns the Value of the chosen definition. The
 * Name, Text, Caption and Icon properties are read only when Show runs.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.MessageBoxExLib
{
    /// <summary>
    /// A message box with buttons of the caller's choosing: Show displays the message with the
    /// icon and the buttons in the order added, and returns the Value of the button clicked.
    /// Closing the box without a button counts as the cancel button, else the default button,
    /// else the last one.
    /// </summary>
    public class MessageBoxEx
    {
        /// <summary>
        /// Button definitions in the order they were added; this order is also the order in which
        /// the buttons appear from left to right.
        /// </summary>
        private readonly List<MessageBoxExButton> buttons = new List<MessageBoxExButton>();

        public string Name { get; set; }

        /// <summary>
        /// The message.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The title of the box.
        /// </summary>
        public string Caption { get; set; }

        public MessageBoxExIcon Icon { get; set; }

        /// <summary>
        /// Whether the box offers to remember the answer; this box never does.
        /// </summary>
        public bool AllowSaveResponse { get; set; }

        public void AddButton(MessageBoxExButton button)
        {
            buttons.Add(button);
        }

        public string Show(IWin32Window owner)
        {
            // Priority is the first cancel button, then the first default button, then the last
            // button; with no buttons at all the fallback is null and Show returns null.
            var fallback = buttons.FirstOrDefault(b => b.IsCancelButton) ?? buttons.FirstOrDefault(b => b.IsDefault) ?? buttons.LastOrDefault();
            // Only a button click replaces this value, so closing the box with the title bar or
            // Escape returns the fallback.
            var chosen = fallback;

            using (var form = new Form
            {
                Name = Name,
                Text = Caption ?? "",
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Padding = new Padding(12),
            })
            {
                var layout = new TableLayoutPanel { ColumnCount = 2, RowCount = 2, AutoSize = true, Dock = DockStyle.Fill };
                var icon = SystemIconOf(Icon);
                if (icon != null)
                {
                    layout.Controls.Add(new PictureBox { Image = icon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(0, 0, 12, 0) }, 0, 0);
                }
                // A maximum width of 480 with height 0 lets the text wrap at 480 pixels and grow
                // in height as needed.
                layout.Controls.Add(new Label { Text = Text ?? "", AutoSize = true, MaximumSize = new Size(480, 0) }, 1, 0);

                var buttonRow = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill, Margin = new Padding(0, 12, 0, 0) };
                // The flow runs right to left, so adding the definitions in reverse puts the first
                // added button at the left; for A, B, C the row reads A B C.
                foreach (var definition in Enumerable.Reverse(buttons))
                {
                    var button = new Button { Text = definition.Text, AutoSize = true };
                    var clicked = definition;
                    button.Click += (sender, args) =>
                    {
                        chosen = clicked;
                        form.Close();
                    };
                    buttonRow.Controls.Add(button);
                    // Because the loop runs in reverse, the earliest default or cancel definition
                    // is assigned last and wins, matching the fallback order above.
                    if (definition.IsDefault) form.AcceptButton = button;
                    if (definition.IsCancelButton) form.CancelButton = button;
                }
                layout.Controls.Add(buttonRow, 0, 1);
                layout.SetColumnSpan(buttonRow, 2);
                form.Controls.Add(layout);

                // Without an owner the box is centered on the screen, as set in StartPosition.
                if (owner == null) form.ShowDialog();
                else form.ShowDialog(owner);
            }

            // The form is disposed by now; only the captured definition is used.
            return chosen?.Value;
        }

        /// <summary>
        /// Maps the icon kinds onto the four system icons; any other value gives null, and then no
        /// picture is added.
        /// </summary>
        private static Icon SystemIconOf(MessageBoxExIcon icon)
        {
            switch (icon)
            {
                case MessageBoxExIcon.Asterisk:
                case MessageBoxExIcon.Information:
                    return SystemIcons.Information;
                case MessageBoxExIcon.Error:
                case MessageBoxExIcon.Hand:
                case MessageBoxExIcon.Stop:
                    return SystemIcons.Error;
                case MessageBoxExIcon.Exclamation:
                case MessageBoxExIcon.Warning:
                    return SystemIcons.Warning;
                case MessageBoxExIcon.Question:
                    return SystemIcons.Question;
                default:
                    return null;
            }
        }
    }
}

/*
 * Builds and shows modal Eto dialogs from a list of controls supplied by the caller.
 * ShowOkCancelDialog stacks the controls vertically above a right-aligned OK/Cancel row and blocks
 * in ShowModal. It reports through a captured local whether OK closed the dialog, and its two
 * shorter overloads forward to it and discard the dialog reference. ShowOptionDialog instead turns
 * each DialogButton into a positive button that runs its action and then closes the dialog,
 * returning nothing.
 */
using System;
using System.Collections.Generic;
using Eto.Forms;

namespace Zenranix.BusinessEvents.SyviNor.EtoComponents {
    public static class DialogBuilder {
        /// <summary>
        /// Returns true only when the OK handler returned true and closed the dialog; Cancel, or
        /// closing the window any other way, leaves the result false.
        /// </summary>
        public static bool ShowOkCancelDialog(Control owner, string title, IEnumerable<Control> items, Func<bool> onOkClick, out Dialog dialogOut, bool showExtraBorder = false, bool defaultButtonEnabled = true) {
            // Both button handlers capture this local, and it is read only after ShowModal
            // returns, so it holds the final outcome.
            var dialogResult = false;
            var dialog = new Dialog {
                Title = title,
                Resizable = true,
                Width = 600,
                DefaultButton = new Button { Text = "OK", Enabled = defaultButtonEnabled },
                AbortButton = new Button { Text = "Cancel" },
                Style = "WindowDefaultStyle"
            };
            var content = new StackLayout { Orientation = Orientation.Vertical, HorizontalContentAlignment = HorizontalAlignment.Stretch, Padding = 8 };
            var contentInner = new StackLayout { Orientation = Orientation.Vertical, HorizontalContentAlignment = HorizontalAlignment.Stretch, Spacing = 8 };

            // Each control keeps its natural height and is pinned to the top instead of being
            // stretched vertically.
            foreach (var item in items) {
                contentInner.Items.Add(new StackLayoutItem(item, expand:false) { 
                    Expand = false, VerticalAlignment = VerticalAlignment.Top 
                });
            }

            // When showExtraBorder is set, a padded GroupBox frames the inner stack; the button
            // row stays outside the frame either way.
            if (showExtraBorder) {
                content.Items.Add(new GroupBox {
                    Content = contentInner,
                    Padding = 8
                });
            } else {
                content.Items.Add(contentInner);
            }


            var buttonContainer = new StackLayout { 
                Orientation = Orientation.Horizontal, 
                HorizontalContentAlignment = HorizontalAlignment.Right, 
                Spacing = 8 
            };
            // This empty expanding label takes up the leftover width, which pushes OK and Cancel
            // to the right edge.
            buttonContainer.Items.Add(new StackLayoutItem(new Label(), true));
            buttonContainer.Items.Add(new StackLayoutItem(dialog.DefaultButton));
            buttonContainer.Items.Add(new StackLayoutItem(dialog.AbortButton));


            content.Items.Add(buttonContainer);

            dialog.AbortButton.Click += (_, _) => {
                dialogResult = false;
                dialog.Close();
            };

            // onOkClick acts as a validator: returning false keeps the dialog open and the result
            // false, so the user can correct input and press OK again.
            dialog.DefaultButton.Click += (_, _) => {
                var doClose = onOkClick();
                if (doClose) {
                    dialogResult = true;
                    dialog.Close();
                }
            };

            dialog.Content = content;
            // The out parameter must be set before the method returns; because ShowModal blocks,
            // the caller receives a dialog that is already closed.
            dialogOut = dialog;
            dialog.ShowModal(owner);
            return dialogResult;
        }

        /// <summary>
        /// Takes the title, contents and OK handler from the IDialog, so the OK handler keeps the
        /// same keep-open-on-false behaviour.
        /// </summary>
        public static bool ShowOkCancelDialog(Control owner, IDialog dialog) {
            return ShowOkCancelDialog(owner, dialog.Title, dialog.GetContents(), dialog.OnOkClick, out _);
        }

        public static bool ShowOkCancelDialog(Control owner, string title, IEnumerable<Control> select, Func<bool> onOkClick) {
            return ShowOkCancelDialog(owner, title, select, onOkClick, out _);
        }

        public static void ShowOptionDialog(Control owner, string title, IEnumerable<Control> content, params DialogButton[] positiveButtons) {
            var dialog = new Dialog {
                Title = title,
                Resizable = true,
                Width = 600,
                Style = "WindowDefaultStyle"
            };

            foreach (var button in positiveButtons) {
                // Each click runs the caller's action first and then always closes, so a button
                // cannot keep this dialog open.
                dialog.PositiveButtons.Add(new Button((sender, args) => {
                    button.Click();
                    dialog.Close();
                }) {
                    Text = button.Text
                });
            }

            var outerContainer = new StackLayout { 
                Orientation = Orientation.Vertical, 
                HorizontalContentAlignment = HorizontalAlignment.Stretch, 
                Spacing = 8,
                Padding = 8
            };
            var innerContainer = new StackLayout { 
                Orientation = Orientation.Vertical, 
                HorizontalContentAlignment = HorizontalAlignment.Stretch, 
                Spacing = 8
            };
            foreach (var item in content) {
                innerContainer.Items.Add(item);
            }
            outerContainer.Items.Add(innerContainer);

            dialog.Content = outerContainer;

            dialog.ShowModal(owner);
        }

        public class DialogButton(string text, Action click) {
            public string Text { get; } = text;
            public Action Click { get; } = click;
        }
    }
}

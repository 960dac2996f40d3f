/*
 * Dialog shown for an unhandled exception; it lets the user describe what they were doing and send
 * an error report. The constructor stacks a header, a tab control, an explanatory label and a
 * button row. The tab control holds a feedback text box and a read-only details view. The feedback
 * box is two-way bound to the private Description property. SendFeedback passes that property,
 * with the exception, to an IExceptionFeedbackComposer resolved from the service locator. The
 * dialog closes only when sending reports success; otherwise, if no description was typed, it
 * brings the user back to the feedback tab.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Dialogs;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Main
{
    public class UnhandledExceptionForm : DialogBase
    {
        private const int DIALOG_WIDTH = 624;
        private const int MARGIN = 6;
        private const int EXCEPTION_DETAILS_TEXT_AREA_HEIGHT = 300;
        
        public override bool CanBeOwner => true;

        public override bool SendAnalyticsEventOnOpen => false;

        private readonly Exception exception;
        
        private TabControl tabControl;
        private TextArea exceptionDetailsTextArea;
        private TextArea feedbackTextArea;

        /// <summary>
        /// The setter is used only through the two-way binding in BuildDescriptionControl, hence
        /// the UsedImplicitly mark.
        /// </summary>
        private string Description { get; [UsedImplicitly] set; }

        public UnhandledExceptionForm(Exception exception)
        {
            this.exception = exception;

            Title = "Oops!";
            Resizable = true;
            Maximizable = true;
            MinimumSize = EtoEnvironment.Platform.IsMac ? new Size(400, 400) : new Size(400, 600);

            var stackLayout = new StackLayout
            {
                Padding = new Padding(MARGIN),
                Spacing = MARGIN,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Width = DIALOG_WIDTH,
            };

            stackLayout.Items.Add(BuildHeaderLayout());
            // Only the tab control is marked to expand, so extra height from resizing goes to the
            // feedback and details area.
            stackLayout.Items.Add(new StackLayoutItem(BuildDescriptionControl(), expand: true));
            stackLayout.Items.Add(new Label { Text = "If you click 'Send feedback', a report will be sent containing your email address, the description you entered above, and the error details." });
            stackLayout.Items.Add(BuildButtonLayout());

            Content = stackLayout;
        }

        [SuppressMessage("ReSharper", "LocalizableElement")]
        private static StackLayout BuildHeaderLayout()
        {
            var icon = new DialogIcon().GetIcon(DialogType.Error);

            var imageView = new ImageView
            {
                Image = icon.Image,
                Size = new Size(icon.DisplayWidth, icon.DisplayHeight),
            };

            return new StackLayout
            {
                Orientation = Orientation.Horizontal,
                Spacing = 12,
                Padding = MARGIN,
                Items = {
                    imageView,
                    new StackLayoutItem(new Label
                    {
                        Text = "Something went wrong in Zenranix Studio Pro. You can help us improve Zenranix Studio Pro by sending feedback about this error.\r\nNote: we try to fix issues reported in this way as soon as we can. If you want to track the progress of this issue, you will need to submit a ticket in the support portal.",
                    }, true)
                }
            };
        }

        [SuppressMessage("ReSharper", "LocalizableElement")]
        private TabControl BuildDescriptionControl()
        {
            feedbackTextArea = new TextArea();
            feedbackTextArea.Focus();
            // The two-way binding keeps Description equal to the typed text, so SendFeedback reads
            // the property rather than the control.
            feedbackTextArea.Bind(content => content.Text, this, form => form.Description, DualBindingMode.TwoWay);

            exceptionDetailsTextArea = new TextArea { ReadOnly = true, Wrap = true };
            tabControl = new TabControl
            {
                Pages = {
                    new TabPage
                    {
                        Text = "Feedback",
                        Content = new StackLayout
                        {
                            Items = {
                                new Label
                                {
                                    Text = "Please describe what you were doing just now."
                                },
                                new StackLayoutItem(feedbackTextArea, expand: true)
                                {
                                    HorizontalAlignment = HorizontalAlignment.Stretch
                                }
                            },
                            Spacing = 6
                        },
                        Padding = new Padding(6, 0, 6, 6)
                    },
                    new TabPage
                    {
                        Text = "Details",
                        Content = exceptionDetailsTextArea,
                        Padding = new Padding(MARGIN)
                    }
                },

                Height = EXCEPTION_DETAILS_TEXT_AREA_HEIGHT,
                Style = "TabControlStyle"
            };

            // This runs on every tab change, including switching back to Feedback. Each time it
            // rewrites the details text and moves the caret to the start, so the top of the
            // exception text is visible.
            tabControl.SelectedIndexChanged += (o, args) =>
            {
                // Lazy initialize
                exceptionDetailsTextArea.Text = exception.ToString();
                exceptionDetailsTextArea.CaretIndex = 0;
            };

            return tabControl;
        }

        [SuppressMessage("ReSharper", "LocalizableElement")]
        private StackLayout BuildButtonLayout()
        {
            // Assigned as DefaultButton, so pressing Enter triggers Send feedback.
            DefaultButton = new Button { Text = "Send feedback", Command = SendFeedbackCommand() };
            var buttons = new[] { DefaultButton, new Button { Text = "Close", Command = CloseCommand() } };

            // The layout is an expanding spacer, then the first button, then the last. Off Mac
            // that gives Send feedback followed by Close; on Mac it gives Close followed by Send
            // feedback, so Send feedback ends up right-most.
            var orderedButtons = EtoEnvironment.Platform.IsMac ? Enumerable.Reverse(buttons) : buttons;
            var layout = new StackLayout
            {
                Orientation = Orientation.Horizontal,
                Items =
                {
                    new StackLayoutItem { Expand = true },
                    orderedButtons.First()
                }
            };

            if (EtoEnvironment.Platform.IsWindows)
            {
                // Only Windows gets an explicit 6-unit panel between the two buttons.
                layout.Items.Add(new Panel { Width = 6 });
            }

            layout.Items.Add(orderedButtons.Last());

            return layout;
        }
 
        private Command CloseCommand()
        {
            return new Command((sender, args) => Close());
        }

        private Command SendFeedbackCommand()
        {
            return new Command((sender, args) =>
            {
                // Send returns false in several cases: no subject exception, the user chose to
                // write a description, a failed sign-in, or a failed send. In each of these the
                // dialog stays open.
                if (SendFeedback())
                {
                    Close();
                }
                else if (string.IsNullOrWhiteSpace(feedbackTextArea.Text))
                {
                    // Switching to the first tab lets the user type a description, for example
                    // after answering Yes to the composer's question.
                    tabControl.SelectedIndex = 0;
                    feedbackTextArea.Focus();
                }
            });
        }

        private bool SendFeedback()
        {
            try
            {
                // Any exception from resolving the service or sending is caught below. A message
                // box is shown instead and false is returned, so the dialog stays open.
                return DIContainer.ServiceLocator.Resolve<IExceptionFeedbackComposer>().Send(Description, exception);
            }
            catch (Exception)
            {
                // Last resort.
                MessageBox.Show(this, "Sending feedback failed. Please contact Zenranix customer support.", MessageBoxType.Error);
                return false;
            }
        }
    }
}

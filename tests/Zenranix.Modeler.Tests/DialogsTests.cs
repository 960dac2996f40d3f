/*
 * Checks that the IDE's yes/no question returns true or false according to the button clicked in
 * its message box. For each answer, a WinForms timer starts on this thread before the question is
 * asked. The question's modal box runs its own message loop, so the timer ticks while the box is
 * open and finds it among the open forms by its form name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Tests
{
    public class DialogsTests
    {
        [Fact]
        public void AYesNoQuestionGivesTheAnswerOfTheButtonTheUserClicks()
        {
            var dialogs = Program.CreateContainer(new LoadableTypesProvider(typeof(Program).Assembly)).Resolve<IDialogs>();

            Assert.True(AnswerWith(dialogs, "&Yes"));
            Assert.False(AnswerWith(dialogs, "&No"));
        }

        // Asks the question and, once its message box is open, clicks the button with the caption;
        // a box without that button is closed after a few seconds so that the test fails, not hangs.
        private static bool AnswerWith(IDialogs dialogs, string caption)
        {
            var ticks = 0;
            // Ticks every 100 ms. Only ticks that find the box open without the wanted button are
            // counted, so 50 of them, about five seconds, pass before the box is closed.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, args) =>
                {
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Name == "DialogUtil" && form.Visible);
                    if (box == null)
                    {
                        return;
                    }
                    var button = Descendants(box).OfType<Button>().FirstOrDefault(b => b.Text == caption);
                    if (button != null)
                    {
                        timer.Stop();
                        button.PerformClick();
                    }
                    else if (++ticks > 50)
                    {
                        timer.Stop();
                        box.Close();
                    }
                };
                timer.Start();
                // The timer is disposed when the question returns, so no tick can reach a later
                // box.
                return dialogs.AskQuestion("Save the changes?");
            }
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            // Walks depth first, each child before its own children, so buttons nested inside
            // panels are found too.
            return control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }
    }
}

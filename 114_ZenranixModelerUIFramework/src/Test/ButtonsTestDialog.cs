/*
 * Builds a test dialog for checking how form buttons are laid out, focused and dismissed.
 * CollectControls binds a number box and two checkboxes to state that GetButtons reads. GetButtons
 * makes the requested count of numbered extra buttons, appends a fixed set, and can yield the
 * whole list reversed. The help-page switch is static, so its value lasts across instances of the
 * dialog.
 */
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.UIFramework.Test
{
    public class ButtonsTestDialog : DefaultFormSpec
    {
        /// <summary>
        /// Created once per dialog instance and appended after the extra buttons each time
        /// GetButtons runs.
        /// </summary>
        readonly List<ButtonSpec> formButtonsInternal = new List<ButtonSpec>
        {
            new ActionButton("Action", () => Dialogs.Info("Action button is clicked!")),
            new ActionButton("Default", () => Dialogs.Info("Default button is clicked!"), true, true, true),
            new OkButton("OK", true, isDismissingDialog: true),
            new CancelButton("Cancel"),
            new CloseButton(),
        };
        /// <summary>
        /// Static, so the choice outlives a single dialog; when it is false, HelpPageName returns
        /// null.
        /// </summary>
        static bool setHelpPage = true;

        public override string Title => "Buttons Test";

        public override string HelpPageName => setHelpPage ? "buttons" : null;

        int ExtraButtonsCount { get; set; }

        bool ReverseFormButtons { get; set; }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            var buttons = new List<ButtonSpec>();
            for (var i = 0; i < ExtraButtonsCount; i++)
            {
                // Copied into a local for each loop pass, so each lambda shows its own number.
                // Capturing i instead would make every button report ExtraButtonsCount + 1.
                var buttonId = i + 1;
                buttons.Add(new ButtonSpec($"Extra #{buttonId}", () => Dialogs.Info($"Extra Button #{buttonId} is clicked!")));
            }
            buttons.AddRange(formButtonsInternal);

            // AsReadOnly makes Reverse resolve to the LINQ method, which returns a reversed
            // sequence, not List.Reverse, which returns nothing. With 2 extras the reversed order
            // is Close, Cancel, OK, Default, Action, Extra #2, Extra #1.
            var formButtonCollections = ReverseFormButtons ? buttons.AsReadOnly().Reverse() : buttons;
            foreach (var button in formButtonCollections)
            {
                yield return button;
            }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddLabel("Buttons test dialog")
                .FontSize(FontSize.Heading);
            grp.AddLabel("The default button should be focused when the dialog is opened.");
            grp.AddLabel("Also, on macOS it will not close the dialog, and should be left - aligned, whereas the ‘Close’ button should be right-aligned.");
            grp.AddLabel("You can adjust the number of extra buttons and change position of the other buttons.");
            grp.AddNumericUpDown("Extra buttons:", 0, int.MaxValue, 1)
                .Get(() => ExtraButtonsCount)
                .Set(v => ExtraButtonsCount = v);
            grp.AddCheckBox("Set help page")
                .Get(() => setHelpPage)
                .Set(v => setHelpPage = v);
            grp.AddCheckBox("Reverse form buttons")
                .Get(() => ReverseFormButtons)
                .Set(v => ReverseFormButtons = v);
        }
    }
}

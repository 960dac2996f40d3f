/*
 * Supplies the action mapping that OneToplevelButtonConversionBase uses to replace old save,
 * cancel, back and sync buttons with ActionButtons. Each old button type gets a matching client
 * action, and settings such as ClosePage carry over. Any other button yields null and is left in
 * place.
 */
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.BackButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.CancelButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SyncButtons;

namespace Zenranix.Modeler.WebUI.Conversions {
    internal class SimpleButtonConversion : OneToplevelButtonConversionBase {
        public override string Name => "OneToplevelButtonConversion";

        /// <summary>
        /// The type checks run in order. A save button passes on both ClosePage and
        /// SyncAutomatically, a cancel button passes on only ClosePage, and back and sync buttons
        /// carry no settings.
        /// </summary>
        protected override ClientAction GetAction(Button button) {
            if (button is OldSaveButton saveButton)
                return new SaveChangesClientAction(null) { ClosePage = saveButton.OldClosePage, SyncAutomatically = saveButton.OldSyncAutomatically };

            if (button is OldCancelButton cancelButton)
                return new CancelChangesClientAction(null) { ClosePage = cancelButton.OldClosePage };

            if (button is OldBackButton)
                return new ClosePageClientAction(null) { };

            if (button is OldSyncButton)
                return new SyncClientAction(null) { };

            return null;
        }
    }
}

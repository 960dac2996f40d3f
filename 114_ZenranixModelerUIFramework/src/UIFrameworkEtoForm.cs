/*
 * Concrete framework dialog that hosts a validating control built with the supplied dialogs and
 * adds help support. When the spec names a help page, a Help button is placed first in the button
 * list. F1 opens the same page with the form title once the base key handling has not consumed the
 * key.
 */
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using System.Collections.Generic;

namespace Zenranix.Modeler.UIFramework
{
    internal class UIFrameworkEtoForm : UIFrameworkEtoFormBase
    {
        private readonly IHelpPageOpener helpPageOpener;
        private readonly IDialogs dialogs;

        public UIFrameworkEtoForm([NotNull] IFormSpec formSpec, IFormButtonsPlatformHandler formButtonsPlatformHandler, 
            IKeysPressedProvider keysPressedProvider, IDialogs dialogs, IHelpPageOpener helpPageOpener) 
            : base(formSpec, formButtonsPlatformHandler, keysPressedProvider) {
            this.helpPageOpener = helpPageOpener;
            this.dialogs = dialogs;
        }

        protected override IUIFrameworkControlInner CreateControl() => new UIFrameworkEtoControl(dialogs);

        protected override List<ButtonSpec> GetButtons()
        {
            List<ButtonSpec> buttons = base.GetButtons();

            if (!string.IsNullOrEmpty(FormSpec.HelpPageName))
            {
                // Inserted at index 0 of the list that CollectButtons then hands to the platform
                // handler for ordering; this button opens the page without a title, unlike F1.
                buttons.Insert(0, new HelpButton(() => helpPageOpener.OpenHelpPage(FormSpec.HelpPageName, null)));
            }

            return buttons;
        }

        protected override void OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);

            // Keys the base already consumed, Escape-cancel and the copy shortcut, stop here.
            if(e.Handled)
            {
                return;
            }

            if (e.KeyData == Keys.F1 && !string.IsNullOrEmpty(FormSpec.HelpPageName))
            {
                helpPageOpener.OpenHelpPage(FormSpec.HelpPageName, FormSpec.Title);
            }
        }
    }
}

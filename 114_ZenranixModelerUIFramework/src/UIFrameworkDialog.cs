using System;
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Logging;
using IKeysPressedProvider = Zenranix.Modeler.Controls.IKeysPressedProvider;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// A UIFrameworkDialog is a <see cref="Dialog"/> that contains everything that the UIFramework needs to work.
    /// The user can pass an <see cref="IFormSpec"/> that we will use to build up the UI of the dialog
    /// based on all the buttons and controls that are requested.
    /// </summary>
    internal class UIFrameworkDialog: UIFrameworkDialogBase
    {
        /// <summary>
        /// Dialog that adds a help button and F1 handling on top of UIFrameworkDialogBase.
        /// </summary>
        private readonly IDialogs dialogs;
        private readonly IHelpPageOpener helpPageOpener;

        /// <summary>Constructor</summary>
        public UIFrameworkDialog(IFormSpec formSpec, IFormButtonsPlatformHandler formButtonsPlatformHandler, IKeysPressedProvider keysPressedProvider, IGuiThreadExecutor guiThreadExecutor, IDialogs dialogs, IHelpPageOpener helpPageOpener,
            ILogManager logManager) : base(formSpec, formButtonsPlatformHandler, keysPressedProvider, guiThreadExecutor, logManager)
        {
            this.dialogs = dialogs;
            this.helpPageOpener = helpPageOpener;
        }

        internal Type FormSpecType => formSpec.GetType();

        protected override IUIFrameworkControlInner CreateControl()
        {
            return new UIFrameworkControl(dialogs);
        }

        /// <summary>
        /// Runs as a callback from UIFrameworkWindow while it builds the button list.
        /// </summary>
        protected override void AddButtons(IList<ButtonSpec> buttons)
        {
            UIFrameworkWindow.AddHelpButton(helpPageOpener, formSpec, buttons);
        }

        protected override void OnKeyDown(object sender, KeyEventArgs e)
        {
            UIFrameworkWindow.HandleHelpKey(helpPageOpener, formSpec, e.KeyData);
        }
    }
}

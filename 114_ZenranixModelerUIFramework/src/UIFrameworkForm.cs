/*
 * Eto Form counterpart of UIFrameworkDialogBase. Init builds the inner control and the
 * UIFrameworkWindow, which handles layout, buttons, validation and commit. Unlike the dialog it
 * has no virtual hooks: it always uses the dialogs-aware UIFrameworkControl, adds the help button
 * and handles the help key. Init must run before any forwarding member or Dispose, since these use
 * the window.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Logging;
using IKeysPressedProvider = Zenranix.Modeler.Controls.IKeysPressedProvider;

namespace Zenranix.Modeler.UIFramework
{
    internal class UIFrameworkForm: Form, IUIFrameworkForm
    {
        private readonly IFormSpec formSpec;
        private readonly IFormButtonsPlatformHandler formButtonsPlatformHandler;
        private readonly IKeysPressedProvider keysPressedProvider;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IDialogs dialogs;
        private readonly IHelpPageOpener helpPageOpener;
        private readonly ILogManager logManager;

        public UIFrameworkForm(IFormSpec formSpec, IFormButtonsPlatformHandler formButtonsPlatformHandler, IKeysPressedProvider keysPressedProvider, IGuiThreadExecutor guiThreadExecutor, IDialogs dialogs, IHelpPageOpener helpPageOpener,
            ILogManager logManager)
        {
            this.formSpec = formSpec;
            this.formButtonsPlatformHandler = formButtonsPlatformHandler;
            this.keysPressedProvider = keysPressedProvider;
            this.guiThreadExecutor = guiThreadExecutor;
            this.dialogs = dialogs;
            this.helpPageOpener = helpPageOpener;
            this.logManager = logManager;
        }

        public void Init()
        {
            // The inner control is created first because it is passed to the window.
            propertiesControl = CreateControl();
            // The private AddButtons and OnKeyDown are handed to the window as callbacks for the
            // help button and the help key.
            uiFrameworkWindow = new UIFrameworkWindow(formButtonsPlatformHandler, keysPressedProvider, guiThreadExecutor, formSpec, this, propertiesControl, logManager, AddButtons, OnKeyDown);

            AutoSize = true;
            // Unlike the dialog, resizing, maximizing and style do not depend on
            // ShowWindowControls. Only the title and width come from the spec.
            Title = formSpec.Title;
            // Set width from specification
            Width = formSpec.Width;

            Style = "WindowDefaultStyle";
        }

        /// <summary>
        /// This is the same control type UIFrameworkDialog creates, so forms and dialogs show specs
        /// alike.
        /// </summary>
        private IUIFrameworkControlInner CreateControl()
        {
            return new UIFrameworkControl(dialogs);
        }

        /// <summary>
        /// These are the same shared UIFrameworkWindow helpers UIFrameworkDialog calls, so help
        /// works the same in forms and dialogs.
        /// </summary>
        private void AddButtons(IList<ButtonSpec> buttons)
        {
            UIFrameworkWindow.AddHelpButton(helpPageOpener, formSpec, buttons);
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            UIFrameworkWindow.HandleHelpKey(helpPageOpener, formSpec, e.KeyData);
        }

        /// <summary>
        /// The window is disposed first, then the Eto form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            uiFrameworkWindow.Dispose(disposing);
            base.Dispose(disposing);
        }

        /// <inheritdoc />
        public bool HasDynamicWidth => uiFrameworkWindow.HasDynamicWidth;
        /// <inheritdoc />
        public bool HasDynamicHeight => uiFrameworkWindow.HasDynamicHeight;
        /// <inheritdoc />
        public bool CanBeOwner => uiFrameworkWindow.CanBeOwner;

        /// <inheritdoc />
        public bool SendAnalyticsEventOnOpen => uiFrameworkWindow.SendAnalyticsEventOnOpen;

        /// <inheritdoc />
        public void RebuildContents()
        {
            // Forwarded to the window, which owns the layout built from the spec.
            uiFrameworkWindow.RebuildContents();
        }

        /// <inheritdoc />
        public void FocusElement(object obj)
        {
            uiFrameworkWindow.FocusElement(obj);
        }

        /// <inheritdoc />
        public bool CommitEditAndValidate()
        {
            return uiFrameworkWindow.CommitEditAndValidate();
        }

        /// <inheritdoc />
        public void Commit()
        {
            uiFrameworkWindow.Commit();
        }

        /// <inheritdoc />
        public void Cancel()
        {
            uiFrameworkWindow.Cancel();
        }

        /// <inheritdoc />
        public bool ValidateProperties()
        {
            return uiFrameworkWindow.ValidateProperties();
        }

        /// <inheritdoc />
        public void HandleFocus()
        {
            uiFrameworkWindow.HandleFocus();
        }

        /// <inheritdoc />
        public void CollectButtons(IGroup grp, IList<ButtonSpec> buttonSpecs = null)
        {
            uiFrameworkWindow.CollectButtons(grp, buttonSpecs);
        }

        /// <inheritdoc />
        public void SetDefaultButtons()
        {
            uiFrameworkWindow.SetDefaultButtons();
        }

        private IUIFrameworkControlInner propertiesControl;
        /// <summary>
        /// Created by Init and used by every forwarding member above.
        /// </summary>
        private UIFrameworkWindow uiFrameworkWindow;
    }
}

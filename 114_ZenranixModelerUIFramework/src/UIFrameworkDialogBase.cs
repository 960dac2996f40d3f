/*
 * Eto dialog that hosts a form spec. It sets up its window from the spec and delegates layout,
 * buttons, validation, commit and cancel to a UIFrameworkWindow. The constructor only stores
 * dependencies. Init must be called before use, because it creates the inner control and the
 * window, and every forwarding member uses that window. Subclasses customise the inner control,
 * extra buttons and key handling through virtual hooks, which are handed to the window.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using IKeysPressedProvider = Zenranix.Modeler.Controls.IKeysPressedProvider;

namespace Zenranix.Modeler.UIFramework
{
    [Eto.Handler(typeof(IUIFrameworkDialogBaseHandler))]
    internal partial class UIFrameworkDialogBase : DialogBase, IUIFrameworkForm, IWindowProperties
    {
        public UIFrameworkDialogBase(IFormSpec formSpec, IFormButtonsPlatformHandler formButtonsPlatformHandler, IKeysPressedProvider keysPressedProvider, IGuiThreadExecutor guiThreadExecutor, ILogManager logManager)
        {
            this.formButtonsPlatformHandler = formButtonsPlatformHandler;
            this.keysPressedProvider = keysPressedProvider;
            this.guiThreadExecutor = guiThreadExecutor;
            this.logManager = logManager;
            this.formSpec = formSpec;
        }

        /// <summary>
        /// Init calls the virtual CreateControl. Because this happens here rather than in the
        /// constructor, overrides run after the subclass fields are assigned.
        /// </summary>
        public void Init()
        {
            propertiesControl = CreateControl();
            // AddButtons and OnKeyDown are passed as delegates, so subclass overrides take effect
            // inside the window.
            uiFrameworkWindow = new UIFrameworkWindow(formButtonsPlatformHandler, keysPressedProvider, guiThreadExecutor, formSpec,
                this, propertiesControl, logManager, AddButtons, OnKeyDown);

            // Set width from specification
            AutoSize = true;
            // AutoSize is set first, then the width comes from the spec (640 by default in
            // DefaultFormSpec).
            Width = formSpec.Width;

            Minimizable = false;
            // If ShowWindowControls is false, the dialog can be neither maximized nor resized and
            // switches to the non-closable style below. Minimizing is always off.
            Maximizable = formSpec.ShowWindowControls;
            Resizable = formSpec.ShowWindowControls;
            Title = formSpec.Title;

            Style = "WindowDefaultStyle";

            if (!formSpec.ShowWindowControls)
            {
                Style = "WindowNonClosableStyle";
            }
        }

        /// <summary>
        /// Default inner control. UIFrameworkDialog overrides this to supply one that has access to
        /// dialogs.
        /// </summary>
        protected virtual IUIFrameworkControlInner CreateControl()
        {
            return new UIFrameworkControlBase();
        }

        /// <summary>
        /// By default these hooks add no extra buttons and handle no keys.
        /// </summary>
        protected virtual void AddButtons(IList<ButtonSpec> buttons)
        {
        }

        protected virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Requires Init to have run, because the window is dereferenced here. The window is
        /// disposed before the base dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            uiFrameworkWindow.Dispose(disposing);
            base.Dispose(disposing);
        }

        /// <inheritdoc />
        public DialogResult Result => uiFrameworkWindow.Result;
        /// <inheritdoc />
        public bool HasDynamicWidth => uiFrameworkWindow.HasDynamicWidth;
        /// <inheritdoc />
        public bool HasDynamicHeight => uiFrameworkWindow.HasDynamicHeight;

        /// <inheritdoc />
        public override bool CanBeOwner => uiFrameworkWindow.CanBeOwner;
        /// <inheritdoc />
        public override bool SendAnalyticsEventOnOpen => uiFrameworkWindow.SendAnalyticsEventOnOpen;

        /// <inheritdoc />
        public void RebuildContents()
        {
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

        protected readonly IFormSpec formSpec;
        private readonly IFormButtonsPlatformHandler formButtonsPlatformHandler;
        private readonly IKeysPressedProvider keysPressedProvider;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly ILogManager logManager;

        private IUIFrameworkControlInner propertiesControl;
        /// <summary>
        /// Assigned only by Init, and null before it.
        /// </summary>
        private UIFrameworkWindow uiFrameworkWindow;
    }
}

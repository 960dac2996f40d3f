/*
 * Eto dialog that hosts an IFormSpec through an inner framework control and also serves as that
 * control's buttons manager. Init creates the inner control, hooks the dialog events and sets the
 * title, window controls and an empty content stack. On Load the inner control is initialized from
 * the spec and added to the stack. Buttons from the spec get OK bound to Commit and Cancel bound
 * to Cancel, then the platform handler orders and lays them out. Commit commits edits, validates
 * and asks the spec to accept. Success closes with Ok; failure rebuilds and refocuses. Closing
 * without Ok reports cancellation to the spec, which may veto the close.
 */
using Eto;
using Eto.Forms;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.UIFramework
{
    [Eto.Handler(typeof(UIFrameworkEtoFormBase.IUIFrameworkEtoFormBaseHandler))]
    internal class UIFrameworkEtoFormBase : DialogBase, IUIFrameworkForm, IUIFrameworkControl, IFormButtonsManager
    {
        private readonly IFormButtonsPlatformHandler formButtonsPlatformHandler;
        private readonly IKeysPressedProvider keysPressedProvider;

        private IUIFrameworkControlInner propertiesControl;
        private IList<ButtonSpec> buttonSpecs;

        /// <summary>
        /// Hides the base Handler with the handler type named in the Eto.Handler attribute, giving
        /// ResizeForm access to InvokeOnIdle.
        /// </summary>
        private new IUIFrameworkEtoFormBaseHandler Handler => (IUIFrameworkEtoFormBaseHandler)base.Handler;

        public UIFrameworkEtoFormBase([NotNull] IFormSpec formSpec, IFormButtonsPlatformHandler formButtonsPlatformHandler, IKeysPressedProvider keysPressedProvider)
        {
            FormSpec = formSpec ?? throw new ArgumentNullException(nameof(formSpec));
            this.formButtonsPlatformHandler = formButtonsPlatformHandler;
            this.keysPressedProvider = keysPressedProvider;
            KeyDown += OnKeyDown;
        }

        protected IFormSpec FormSpec { get; }

        public DialogResult Result { get; private set; }

        public override bool CanBeOwner => FormSpec.CanBeOwner;

        public override bool SendAnalyticsEventOnOpen => FormSpec.SendAnalyticsEventOnOpen;

        public bool HasDynamicWidth => propertiesControl?.HasDynamicWidth ?? false;

        public bool HasDynamicHeight => propertiesControl?.HasDynamicHeight ?? false;

        void IFormButtonsManager.CollectButtons(IGroup formSpec, IList<ButtonSpec> buttonSpecs) => CollectButtons(formSpec, buttonSpecs);
        protected int MaxHeight => FormSpec.MaxFormHeight;

        /// <summary>
        /// Must run before the form loads or is disposed: it creates propertiesControl, which
        /// SubscribeEvents, OnFormLoad and Dispose dereference.
        /// </summary>
        public void Init() {
            propertiesControl = CreateControl();
            ShowInTaskbar = false;
            Closing += OnFormClosing;
            Closed += OnFormClosed;
            SubscribeEvents();

            Title = FormSpec.Title;
            Minimizable = FormSpec.ShowWindowControls;
            Maximizable = FormSpec.ShowWindowControls;
            if (!FormSpec.ShowWindowControls) {
                Style = "NonClosableWindowStyle";
            }

            // Content starts as an empty stack at the spec's width; OnFormLoad adds the inner
            // control to it.
            Content = new StackLayout {
                Width = FormSpec.Width,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
            };
        }

        public bool CommitEditAndValidate() {
            propertiesControl.CommitEdit();
            // Edits are committed first so typed values are validated; && runs the spec's
            // OnOKPressed only when validation passes, and any false result rebuilds the contents.
            var isValid = propertiesControl.ValidateProperties() && FormSpec.OnOKPressed();
            if (!isValid) RebuildContents();
            return isValid;
        }

        public void RebuildContents() {
            propertiesControl.RebuildContents();
        }

        protected virtual List<ButtonSpec> GetButtons() {
            return FormSpec.GetButtons(this).ToList();
        }

        public void FocusElement(object obj) {
        }

        public void Commit() {
            // On success Result becomes Ok before Close so OnFormClosing skips OnCancelPressed; on
            // failure focus is restored after the rebuild.
            if (CommitEditAndValidate()) {
                Result = DialogResult.Ok;
                Close();
            } else {
                HandleFocus();
            }
        }

        public void HandleFocus() {
            propertiesControl.HandleFocus();
        }

        public bool ValidateProperties() {
            return propertiesControl.ValidateProperties();
        }

        protected virtual IUIFrameworkControlInner CreateControl() => new UIFrameworkEtoControlBase();

        public TableSpec CollectButtons(IGroup formSpec, IList<ButtonSpec> _buttonSpecs = null) {
            // Without a given list, buttons come from GetButtons; the list is kept for
            // SetDefaultButtons, and an empty one returns null without adding a table.
            buttonSpecs = _buttonSpecs ?? GetButtons();
            if (!buttonSpecs.Any()) {
                return null;
            }

            foreach (var buttonSpec in buttonSpecs) {
                if (buttonSpec is OkButton) {
                    // OK and Cancel actions are overwritten whatever they held; other buttons keep
                    // their own actions.
                    buttonSpec.Action = () => Commit();
                } else if (buttonSpec is CancelButton) {
                    buttonSpec.Action = () => Cancel();
                }
            }

            // Ordering runs before tab indices are assigned, so the indices follow the platform
            // order.
            formButtonsPlatformHandler.OrderButtons(buttonSpecs);
            formButtonsPlatformHandler.SetTabIndices(buttonSpecs);

            TableSpec table = formSpec.AddTable(0);
            formButtonsPlatformHandler.AddButtons(table, buttonSpecs);
            return table;
        }

        public void SetDefaultButtons() {
            if (buttonSpecs == null || !buttonSpecs.Any()) {
                return;
            }

            // Each flagged button that has a cached Eto button is assigned in turn, so if several
            // are flagged, the last one in the list becomes the default.
            foreach (ButtonSpec buttonSpec in buttonSpecs) {
                var etoButton = buttonSpec.GetCachedInnerEtoControl() as Eto.Forms.Button;
                if (etoButton != null && buttonSpec.IsDefaultButton) {
                    DefaultButton = etoButton;
                }
            }
        }

        protected virtual void OnKeyDown(object sender, KeyEventArgs e) {
            // Escape cancels only when the spec allows it; marking it handled lets overrides that
            // call this base method see the key was used.
            if (e.KeyData == Keys.Escape && FormSpec.AllowCancellationByEsc) {
                Cancel();
                e.Handled = true;
                return;
            }

            // The C key with the platform's common modifier calls the spec's OnCopy; its result is
            // ignored and the key is marked handled either way.
            if (e.Key == Keys.C && keysPressedProvider.CommonModifierPressed) {
                FormSpec.OnCopy();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Setting Result to Cancel before Close lets OnFormClosing allow the close even when the
        /// spec's CanClose returns false.
        /// </summary>
        public void Cancel() {
            Result = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing) {
            // Unsubscribes in every case; the inner control is disposed only on explicit disposal.
            UnsubscribeEvents();
            if (disposing) {
                propertiesControl.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnFormLoad(object sender, EventArgs e) {
            FormSpec.OnLoad();
            // The inner control is initialized only here, on Load, with a control spec built from
            // the form spec and this form as buttons manager, so its first rebuild happens at
            // load.
            propertiesControl.Init(new ControlSpecFromFormSpec(FormSpec, this), this);

            // Resizability comes from the built contents, and maximizing needs both window
            // controls and a resizable form; the inner control stretches when the form is
            // resizable or its contents stretch vertically.
            Resizable = propertiesControl.IsResizable;
            Maximizable = FormSpec.ShowWindowControls && Resizable;
            ((StackLayout) Content).Items.Add(new StackLayoutItem((Control) propertiesControl, Resizable || propertiesControl.StretchVertically));
        }

        private void OnFormShown(object sender, EventArgs e) {
            // Focus is placed before the spec's OnShown runs.
            HandleFocus();
            FormSpec.OnShown(this);
        }

        private void OnFormClosing(object sender, System.ComponentModel.CancelEventArgs e) {
            // When neither Commit nor Cancel set Result, as on a close from the window itself,
            // OnCancelPressed runs and a false CanClose keeps the form open; after Cancel() the
            // close proceeds.
            if (Result != DialogResult.Ok) {
                FormSpec.OnCancelPressed();
                if (!FormSpec.CanClose() && Result != DialogResult.Cancel) {
                    e.Cancel = true;
                }
            }
        }

        private void OnFormClosed(object sender, EventArgs e) {
            FormSpec.OnClosed();
        }

        private void ResizeForm() {
            // Resizable forms keep their size, and a control without positive height is skipped;
            // otherwise the height is read again in the handler's idle callback and applied to the
            // client height, keeping the width.
            if (Resizable || propertiesControl.Height <= 0) {
                return;
            }

            Handler.InvokeOnIdle(() => {
                var newHeight = propertiesControl.Height;
                ClientSize = new Size(ClientSize.Width, newHeight);
            });
        }

        private void SubscribeEvents() {
            Load += OnFormLoad;
            Shown += OnFormShown;
            // ResizeForm runs after every completed rebuild of the inner control.
            propertiesControl.ContentsRefreshed += ResizeForm;
        }

        private void UnsubscribeEvents() {
            Load -= OnFormLoad;
            Shown -= OnFormShown;
            propertiesControl.ContentsRefreshed -= ResizeForm;
        }

        public interface IUIFrameworkEtoFormBaseHandler : IDialogBaseHandler {
            void InvokeOnIdle(Action action);
        }
    }
}

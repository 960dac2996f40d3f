/*
 * Drives an Eto Window built from a form spec. The constructor subscribes to the window's events
 * and sets a stretching StackLayout as its content. OnLoad later calls the spec's OnLoad,
 * initialises the properties control and adds it to that layout, after any notification bar.
 * Buttons gathered by CollectButtons have OK wired to Commit and Cancel to Cancel. Every close
 * goes through CloseWindow, which records Result before closing so that OnClosing can tell a
 * confirmed or aborted close from a cancel. Dispose(true) detaches the window events and disposes
 * the properties control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Controls;
using ButtonSpec = Zenranix.Modeler.UIFramework.ButtonSpec;
using Zenranix.Modeler.Controls.NotificationBar;
namespace Zenranix.Modeler.UIFramework;
internal class UIFrameworkWindow : IUIFrameworkForm, IUIFrameworkControl, IWindowProperties, IFormButtonsManager {
    private readonly IFormButtonsPlatformHandler formButtonsPlatformHandler;
    private readonly IKeysPressedProvider keysPressedProvider;
    private readonly IGuiThreadExecutor guiThreadExecutor;
    private readonly IFormSpec formSpec;
    private readonly Window window;
    private readonly IUIFrameworkControlInner propertiesControl;
    private readonly ILogger logger;
    private readonly Action<IList<ButtonSpec>> addButtons;
    private readonly Action<object, KeyEventArgs> onKeyDown;
    private IList<ButtonSpec> buttons;

    public bool HasDynamicWidth => throw new InvalidOperationException("This property is only used in UIFramework controls, not in windows.");
    public bool HasDynamicHeight => propertiesControl?.HasDynamicHeight ?? false;
    public bool CanBeOwner => formSpec.CanBeOwner;
    public bool SendAnalyticsEventOnOpen => formSpec.SendAnalyticsEventOnOpen;
    public DialogResult Result { get; private set; }

    public UIFrameworkWindow(IFormButtonsPlatformHandler formButtonsPlatformHandler, IKeysPressedProvider keysPressedProvider, IGuiThreadExecutor guiThreadExecutor, IFormSpec formSpec, Window window, IUIFrameworkControlInner propertiesControl, ILogManager logManager, Action<IList<ButtonSpec>> addButtons, Action<object, KeyEventArgs> onKeyDown) {
        this.formButtonsPlatformHandler = formButtonsPlatformHandler;
        this.keysPressedProvider = keysPressedProvider;
        this.guiThreadExecutor = guiThreadExecutor;
        this.formSpec = formSpec;
        this.window = window;
        this.propertiesControl = propertiesControl;
        logger = logManager.GetCurrentClassLogger();
        this.addButtons = addButtons;
        this.onKeyDown = onKeyDown;

        SubscribeEvents();
        window.Content = new StackLayout { HorizontalContentAlignment = HorizontalAlignment.Stretch };
    }

    public void RebuildContents() {
        propertiesControl.RebuildContents();
    }

    public void FocusElement(object obj) {
        FocusUtil.Focus(window, obj);
    }

    public bool CommitEditAndValidate() {
        try {
            propertiesControl.CommitEdit();
            // Because && short-circuits, OnOKPressed runs only when property validation passes; on
            // any failure the contents are rebuilt.
            var validationResult = propertiesControl.ValidateProperties() && formSpec.OnOKPressed();

            if (!validationResult) {
                RebuildContents();
            }

            return validationResult;
        }
        catch {
            // An exception can occur during Commit and may cause the dialog to remain open.
            // Hide the dialog in such cases.
            CloseWindow(DialogResult.Abort);
            // The window is closed with Abort before the exception is rethrown, and OnClosing
            // skips cancel handling for that result.
            throw;
        }
    }

    public void Commit() {
        if (CommitEditAndValidate()) {
            CloseWindow(DialogResult.Ok);
        }
        else {
            // When validation fails, the window stays open and the properties control handles
            // focus.
            HandleFocus();
        }
    }

    public void Cancel() {
        CloseWindow(DialogResult.Cancel);
    }

    public bool ValidateProperties() {
        return propertiesControl.ValidateProperties();
    }

    public void HandleFocus() {
        propertiesControl.HandleFocus();
    }

    public void CollectButtons(IGroup grp, IList<ButtonSpec> buttonSpecs = null) {
        // Buttons that are passed in are used as given. Only when none are passed are they taken
        // from the spec and handed to the addButtons callback before use.
        buttons = buttonSpecs;

        if (buttons == null) {
            buttons = formSpec.GetButtons(this).ToList();
            addButtons(buttons);
        }

        if (!buttons.Any()) {
            return;
        }

        // OK and Cancel buttons get their actions here, which overwrites any action already set on
        // those specs.
        foreach (var button in buttons) {
            if (button is OkButton) {
                button.Action = Commit;
            }
            else if (button is CancelButton) {
                button.Action = Cancel;
            }
        }

        formButtonsPlatformHandler.OrderButtons(buttons);

        // The button table gets a top margin of 8, or 0 when the group's last element is a group
        // box, tab control or split container.
        int marginTop = 8;
        if (grp.Elements.Any() && grp.Elements.Last() is GroupBoxSpec or TabControlSpec or SplitContainerSpec) {
            marginTop = 0;
        }

        var table = grp.AddTable();
        table.Margin(marginTop, 0, 0, 0);
        formButtonsPlatformHandler.AddButtons(table, buttons);
    }

    public void SetDefaultButtons() {
        if (window is not UIFrameworkDialogBase dialog) {
            return;
        }

        var defaultButtons = buttons?.Where(b => b.IsDefaultButton)?.ToList();
        if (defaultButtons is null or { Count: 0 }) {
            return;
        }

        // Only dialogs have a default button. When several specs are marked default, the last one
        // whose control is a Button or SplitButton wins.
        foreach (var defaultButton in defaultButtons) {
            if (defaultButton.GetInnerControl() is Button button) {
                dialog.DefaultButton = button;
            }
            else if (defaultButton.GetInnerControl() is Zenranix.Modeler.Controls.Buttons.SplitButton splitButton) {
                // DefaultButton takes a Button, so a new Button that executes the split button's
                // command is assigned instead.
                dialog.DefaultButton = new Button((_, _) => splitButton.Command.Execute());
            }
        }
    }

    private void CloseWindow(DialogResult dialogResult) {
        Result = dialogResult;
        //in case of modal/non-modal dialogs should use Close() method
        window.Close();
    }

    #region Event Handling

    private void OnLoad(object sender, EventArgs e) {
        // The owner's Closing handler added here is removed again in OnClosed.
        if (window.Owner != null) {
            window.Owner.Closing += OnOwnerClosing;
        }

        formSpec.OnLoad();
        propertiesControl.Init(new ControlSpecFromFormSpec(formSpec, this), this);

        var layout = (StackLayout)window.Content;
        var panels = layout.Items;
        // Create notification bar from notifications held by formSpec
        var notificationBar = formSpec.NotificationBar;
        if (notificationBar != null) {
            panels.Add(notificationBar);
        }

        panels.Add(new StackLayoutItem((Control)propertiesControl, true));

        if (window.Children.Any(c => c is Splitter)) {
            window.AutoSize = false;
        }
    }

    private void OnLoadComplete(object sender, EventArgs e) {
        formSpec.OnLoadComplete();
        HandleFocus();
    }

    private void OnSizeChanged(object sender, EventArgs e) {
        // Center the window only when it's a form.
        // Not when it's a dialog, because dialogs are centered on the owner's form.
        if (window is Form) {
            CenterWindowOnScreen();
        }

        // Center window with only one size changed event.
        window.SizeChanged -= OnSizeChanged;
    }

    private void OnShown(object sender, EventArgs e) {
        // formSpec.OnShown is queued through the GUI thread executor instead of running inside the
        // Shown event.
        guiThreadExecutor.ExecuteAsync(() => formSpec.OnShown(this));
    }

    private void OnKeyDown(object sender, KeyEventArgs e) {
        // Escape cancels only if the spec allows it. The common modifier plus C is handled only
        // when the spec's OnCopy reports a copy. A carriage return is always marked handled.
        // Handled keys stop here, and every other key goes to the onKeyDown callback.
        if (e.KeyData == Keys.Escape && formSpec.AllowCancellationByEsc) {
            Cancel();
            e.Handled = true;
        }
        else if (e.Key == Keys.C && keysPressedProvider.CommonModifierPressed) {
            var copied = formSpec.OnCopy();
            e.Handled = copied;
        }
        else if (e.KeyChar == '\r') {
            e.Handled = true;
        }

        if (e.Handled) {
            return;
        }

        onKeyDown(sender, e);
    }

    private void OnClosing(object sender, CancelEventArgs e) {
        // Ok and Abort closes come from CloseWindow after a commit or a failure, and they skip
        // this step. Any other close calls OnCancelPressed and is cancelled if CanClose returns
        // false.
        if (Result is DialogResult.Ok or DialogResult.Abort) {
            return;
        }

        formSpec.OnCancelPressed();
        if (!formSpec.CanClose()) {
            e.Cancel = true;
        }
    }

    private void OnClosed(object sender, EventArgs args) {
        if (window.Owner != null) {
            window.Owner.Closing -= OnOwnerClosing;
        }

        formSpec.OnClosed();
    }

    private void OnOwnerClosing(object sender, CancelEventArgs e) {
        // When the owner's close goes ahead, this window closes with Cancel, and a warning names
        // both titles.
        if (!e.Cancel && sender is Window ownerWindow) {
            CloseWindow(DialogResult.Cancel);
            var message = $"Owner dialog with title '{ownerWindow.Title}' is closed. Closing this dialog '{window.Title}' as well.";
            logger.Warn(message);
        }
    }

    #endregion

    #region Private Methods

    private void SubscribeEvents() {
        window.Load += OnLoad;
        window.LoadComplete += OnLoadComplete;
        window.Shown += OnShown;
        window.KeyDown += OnKeyDown;
        window.SizeChanged += OnSizeChanged;
        window.Closing += OnClosing;
        window.Closed += OnClosed;
    }

    private void UnsubscribeEvents() {
        window.Load -= OnLoad;
        window.LoadComplete -= OnLoadComplete;
        window.Shown -= OnShown;
        window.KeyDown -= OnKeyDown;
        window.SizeChanged -= OnSizeChanged;
        window.Closing -= OnClosing;
        window.Closed -= OnClosed;
    }

    private void CenterWindowOnScreen() {
        var primaryScreen = Screen.Screens.FirstOrDefault(s => s.IsPrimary);
        // Example: a working-area centre of (960, 540) and a size of 400 x 300 give the location
        // (760, 390). Nothing moves when there is no primary screen or a size is zero.
        if (primaryScreen != null && window.Width > 0 && window.Height > 0) {
            window.Location = Eto.Drawing.Rectangle.FromCenter(new Eto.Drawing.Point(primaryScreen.WorkingArea.Center), window.Size).Location;
        }
    }

    #endregion
    public void Dispose(bool disposing) {
        if (disposing) {
            UnsubscribeEvents();
            propertiesControl.Dispose();
        }
    }

    public static void AddHelpButton(IHelpPageOpener helpPageOpener, IFormSpec formSpec, IList<ButtonSpec> buttons) {
        // The help button is inserted first in the list, and only when the spec names a help page.
        if (!string.IsNullOrEmpty(formSpec.HelpPageName)) {
            buttons.Insert(0, new HelpButton(() => {
                helpPageOpener.OpenHelpPage(formSpec.HelpPageName, null);
            }));
        }
    }

    public static void HandleHelpKey(IHelpPageOpener helpPageOpener, IFormSpec formSpec, Keys keyData) {
        if (keyData == Keys.F1 && !string.IsNullOrEmpty(formSpec.HelpPageName)) {
            // F1 passes the title's OriginalValue, while the help button passes null.
            helpPageOpener.OpenHelpPage(formSpec.HelpPageName, formSpec.Title.OriginalValue);
        }
    }
}

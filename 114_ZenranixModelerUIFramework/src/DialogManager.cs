/*
 * Shows modal dialogs built from form specs, optionally inside an undo transaction.
 * ShowEtoDialogInTransaction opens a transaction, wraps the spec in FormSpecInTransaction so that
 * OK commits and Cancel rolls back, and raises TransactionCommitted when the dialog reports OK.
 * ShowEtoDialog(IFormSpec) builds the dialog on the GUI thread and returns whether it ended with
 * OK. Every path ends in ShowEtoDialog(DialogBase), which may attach an open-time analytics event
 * before display.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework;

[Service]
internal class DialogManager : IDialogManager
{
    private readonly IDialogDisplayer dialogDisplayer;
    private readonly IGuiThreadExecutor guiThreadExecutor;
    private readonly IUIFrameworkWindowFactory uiFrameworkWindowFactory;
    private readonly IAnalyticsEventManager analyticsEventManager;

    public event Action<IUndoManagerProvider>? TransactionCommitted;

    public DialogManager(
        IDialogDisplayer dialogDisplayer,
        IGuiThreadExecutor guiThreadExecutor,
        IUIFrameworkWindowFactory uiFrameworkWindowFactory,
        IAnalyticsEventManager analyticsEventManager)
    {
        this.dialogDisplayer = dialogDisplayer;
        this.guiThreadExecutor = guiThreadExecutor;
        this.uiFrameworkWindowFactory = uiFrameworkWindowFactory;
        this.analyticsEventManager = analyticsEventManager;
    }

    public bool ShowEtoDialogInTransaction(IFormSpec formSpec, IUndoManagerProvider provider, LocalizableString actionDescription)
    {
        // With no undo manager the transaction is null, and the dialog runs without undo grouping.
        var undoTransaction = provider.GetUndoManager()?.BeginTransaction(actionDescription, null, false);
        
        if (ShowEtoDialog(new FormSpecInTransaction(formSpec, undoTransaction)))
        {
            // Subscribers are told only when the dialog reports OK; Cancel or any other result
            // raises nothing.
            TransactionCommitted?.Invoke(provider);
            return true;
        }

        return false;
    }

    public bool ShowEtoDialog(IFormSpec formSpec)
    {
        // Creating the dialog, showing it and reading its result all run through the GUI thread
        // executor, whose return value is passed back.
        return guiThreadExecutor.Execute(() =>
        {
            // The cast gives access to Result; the form is disposed once display returns.
            using var form = (UIFrameworkDialog)uiFrameworkWindowFactory.CreateDialog(formSpec);
            ShowEtoDialog(form);

            return form.Result == DialogResult.Ok;
        });
    }

    public void ShowEtoDialog(DialogBase dialog)
    {
        if (dialog.SendAnalyticsEventOnOpen)
        {
            var dialogTitle = dialog.Title;
            // The title is taken now and the stopwatch starts before display, so the event carries
            // the milliseconds from this call until Shown fires.
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            dialog.Shown += (_, _) => analyticsEventManager.SendEvent(() => new ShowDialogAnalyticsEvent(dialogTitle, stopwatch.ElapsedMilliseconds));
        }

        dialogDisplayer.ShowDialog(dialog);
    }
}

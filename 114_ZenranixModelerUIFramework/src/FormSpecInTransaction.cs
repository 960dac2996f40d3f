/*
 * Wraps a form spec so that its dialog runs inside an optional undo transaction. Properties and
 * callbacks forward to the wrapped spec, with three exceptions: toolbar controls are not
 * collected, closing is never vetoed, and copy is reported as unhandled. OK commits the
 * transaction only after the wrapped spec accepts it. Cancel rolls it back after the wrapped
 * handler has run. A null transaction turns both steps into no-ops.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.NotificationBar;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.Undo;

// ReSharper disable ParameterHidesMember

namespace Zenranix.Modeler.UIFramework;

internal class FormSpecInTransaction : IFormSpec, IWindowProperties
{
    private IFormSpec wrappedFormSpec;
    /// <summary>
    /// Null when the provider had no undo manager; commit and rollback are then skipped.
    /// </summary>
    private IUndoTransaction? undoTransaction;
    public FormSpecInTransaction(IFormSpec wrappedFormSpec, [CanBeNull] IUndoTransaction undoTransaction)
    {
        this.wrappedFormSpec = wrappedFormSpec;
        this.undoTransaction = undoTransaction;
    }
    public LocalizableString Title => this.wrappedFormSpec.Title;

    public bool LabelsAboveEditControls => this.wrappedFormSpec.LabelsAboveEditControls;
    public int ControlMargin =>  this.wrappedFormSpec.ControlMargin;
    public int Width => this.wrappedFormSpec.Width;
    public bool UseWidthForClientWidth => this.wrappedFormSpec.UseWidthForClientWidth;
    public int MaxFormHeight => this.wrappedFormSpec.MaxFormHeight;
    public string HelpPageName => this.wrappedFormSpec.HelpPageName;
    public bool AllowMaximize => this.wrappedFormSpec.AllowMaximize;
    public bool AllowHorizontalResize => this.wrappedFormSpec.AllowHorizontalResize;
    public bool AllowCancellationByEsc => this.wrappedFormSpec.AllowCancellationByEsc;
    public bool ShowWindowControls => this.wrappedFormSpec.ShowWindowControls;
    public bool CanBeOwner => this.wrappedFormSpec.CanBeOwner;
    public bool SendAnalyticsEventOnOpen => this.wrappedFormSpec.SendAnalyticsEventOnOpen;
    public NotificationBar NotificationBar => this.wrappedFormSpec.NotificationBar;

    public void OnLoad()
    {
        this.wrappedFormSpec.OnLoad();
    }

    public void OnLoadComplete()
    {
        this.wrappedFormSpec.OnLoadComplete();
    }

    public void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
        this.wrappedFormSpec.CollectControls(grp, uiForm);
    }

    /// <summary>
    /// The wrapped spec's toolbar collection is never called, so any toolbar it defines is dropped.
    /// </summary>
    void IFormSpec.CollectToolBarControls(IToolBar toolBar)
    {
        // no tool bar in dialog
    }

    public void OnShown(IUIFrameworkForm form)
    {
        this.wrappedFormSpec.OnShown(form);
    }

    public void OnClosed()
    {
        this.wrappedFormSpec.OnClosed();
    }

    public bool OnOKPressed()
    {
        if (this.wrappedFormSpec.OnOKPressed())
        {
            // The commit result decides whether OK succeeds. For example, the wrapped spec returns
            // true and Commit returns false, so OK fails. With no transaction, OK succeeds.
            return this.undoTransaction?.Commit() ?? true;
        }

        return false;
    }
    public void OnCancelPressed()
    {
        this.wrappedFormSpec.OnCancelPressed();

        // Rollback comes after the wrapped handler, so that handler still sees the changes made
        // within the transaction.
        this.undoTransaction?.Rollback();
    }

    public IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
    {
        return this.wrappedFormSpec.GetButtons(form);
    }

    /// <summary>
    /// Always true, so closing is never refused here.
    /// </summary>
    public bool CanClose() => true;

    /// <summary>
    /// Copy is never handled by this wrapper.
    /// </summary>
    public bool OnCopy() => false;
}

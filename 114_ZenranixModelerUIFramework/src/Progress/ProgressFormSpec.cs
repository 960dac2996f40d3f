/*
 * Describes the standard progress dialog for the form-spec framework. It reads everything from an
 * IProcessProgressInfo whenever its contents are built. Show hands the spec to the dialog manager.
 * CollectControls stores the built form and adds a step grid when there is more than one step,
 * otherwise only a message and a bar. Refresh asks the form to rebuild on the UI thread, so step
 * icons, the message and the cancel button follow the runner's current state. Close cancels the
 * form on the UI thread, and CanClose allows closing only once ProgressUtil reports the process as
 * completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Eto.Drawing;
using Eto.Forms;

// ReSharper disable once CheckNamespace
namespace Zenranix.Modeler.UIFramework.Progress;

public class ProgressFormSpec(IProcessProgressInfo progressInfo, IDialogManager dialogManager) : DefaultFormSpec, IProgressForm, IWindowProperties
{
    public event EventHandler<EventArgs> Shown;

    public override string Title => progressInfo.Title;

    public override bool AllowHorizontalResize => false;

    public override bool AllowCancellationByEsc => false;

    public override bool ShowWindowControls => false;

    public override int Width => 400;

    public override bool CanBeOwner => false;

    public override bool SendAnalyticsEventOnOpen => false;

    protected ProgressBarSpec progressBarSpec;

    /// <summary>
    /// Null until CollectControls first runs; Refresh and Close do nothing before then.
    /// </summary>
    protected IUIFrameworkForm uiForm;

    public void Show()
    {
        dialogManager.ShowEtoDialog(this);
    }

    public void Refresh()
    {
        if (uiForm is null)
            return;

        // InvokeAsync lets the worker thread carry on without waiting for the rebuild.
        Application.Instance.InvokeAsync(() => uiForm.RebuildContents());
    }

    /// <summary>
    /// Closing is allowed after a cancellation request, after the last step finished, or after any
    /// step failed.
    /// </summary>
    public override bool CanClose() => ProgressUtil.IsCompleted(progressInfo);

    public void Close()
    {
        if (uiForm is null)
            return;

        // Invoke is synchronous, so the caller returns only after the form has been cancelled on
        // the UI thread.
        Application.Instance.Invoke(() => uiForm.Cancel());
    }

    public override void OnShown(IUIFrameworkForm form)
    {
        Shown?.Invoke(this, EventArgs.Empty);
        base.OnShown(form);
    }

    public override void CollectControls(IGroup grp, IUIFrameworkForm _uiForm)
    {
        uiForm = _uiForm;
        var allSteps = progressInfo.AllSteps.ToList();

        // The count includes finalize steps, so one ordinary step plus one finalize step already
        // shows the grid.
        if (allSteps.Count > 1)
        {
            grp.AddGroupBox("Steps").AddGrid("Steps", () => allSteps, InitEtoGrid)
                .EnableVirtualization(false)
                .Editable(false);

            var group = grp.AddGroupBox("Progress");
            group.AddLabel(progressInfo.ProgressMessage);
            // Animation is requested only when the current step does not report progress.
            progressBarSpec = group.AddProgressBar("Progress", animate: !progressInfo.ReportsProgress);
        }
        else
        {
            grp.AddLabel(progressInfo.ProgressMessage);
            progressBarSpec = grp.AddProgressBar("Progress", animate: !progressInfo.ReportsProgress);
        }

        // The bar takes its value from ProgressPercentage, and UpdateProgress also pushes new
        // values between rebuilds.
        progressBarSpec.Get(() => progressInfo.ProgressPercentage);
    }

    public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
    {
        if (progressInfo.AllowCancel)
        {
            // Once cancellation is requested, the next rebuild shows "Canceling..." with no
            // action, so a second request cannot be sent from this button.
            yield return new ActionButton(
                        progressInfo.IsCancellationRequested ? Localizations.I18n("Canceling...") : Localizations.I18n("Cancel"),
                        progressInfo.IsCancellationRequested ? null : progressInfo.RequestCancellation);
        }
    }

    private static void InitEtoGrid(IEtoGridConfig<IStep> config)
    {
        config.ColumnHeadersVisible = false;
        config.EnableSort = false;
        config.AutoSelectFirstRow = false;
        config.AddIconColumn(s => GetEtoStepIcon(s.State), null);
        config.AddTextColumn("Step", 100, s => s.Title)
            .Bold(s => s.State == StepState.Running)
            .FixedWidth(false);
    }

    /// <summary>
    /// Cancelled and failed steps share the error icon; pending and unknown states show none.
    /// </summary>
    private static Image GetEtoStepIcon(StepState stepState)
    {
        switch (stepState)
        {
            case StepState.Pending:
                return null;
            case StepState.Running:
                return EtoIcons.Running;
            case StepState.Finished:
                return EtoIcons.Check;
            case StepState.Cancelled:
            case StepState.Failed:
                return EtoIcons.Error;
            default:
                return null;
        }
    }

    public void UpdateProgress(int progressPercentage)
    {
        // The bar exists only after CollectControls has run, so earlier updates are dropped.
        progressBarSpec?.Update(progressPercentage);
    }
}

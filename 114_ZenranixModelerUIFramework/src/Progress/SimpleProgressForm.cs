/*
 * A plain modal Eto dialog showing fixed "Work in progress..." text and, when the process allows
 * it, a cancel button. It shows no step list and no percentage, and its Refresh and UpdateProgress
 * are empty, so updates from the runner do not change it. Show sets the main form as owner and
 * calls ShowModal. The window style marks the dialog as non-closable.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Progress;
using System;

namespace Zenranix.Modeler.UIFramework.Progress;

public class SimpleProgressForm : Dialog, IProgressForm, IWindowProperties
{
    public bool CanBeOwner => false;
    public bool SendAnalyticsEventOnOpen => false;

    private readonly IProcessProgressInfo processProgress;

    public SimpleProgressForm(IProcessProgressInfo processProgress)
    {
        this.processProgress = processProgress;
        // These named styles are applied by the application's Eto style setup.
        Style = "WindowDefaultStyle WindowNonClosableStyle";
        Title = this.processProgress.Title;
        Minimizable = false;
        Maximizable = false;
        Resizable = false;
        Content = GetContent();
    }

    public void Show()
    {
        Owner = Application.Instance.MainForm;
        ShowModal();
    }

    public void Refresh()
    {
    }

    public void UpdateProgress(int progressPercentage)
    {
    }

    private StackLayout GetContent()
    {
        var content = new StackLayout
        {
            Orientation = Orientation.Vertical,
            Items = { new Label { Text = Localizations.I18n("Work in progress...") } },
            Width = 400,
            Padding = 8,
        };
        if (processProgress.AllowCancel)
        {
            var button = new Button(CancelButtonClick) { Text = Localizations.I18n("Cancel") };
            content.Items.Add(new StackLayoutItem { Control = button, HorizontalAlignment = HorizontalAlignment.Right });
        }

        return content;
    }

    private void CancelButtonClick(object sender, EventArgs eventArgs)
    {
        var button = (Button)sender;
        // Later clicks do nothing once cancellation has been requested; the label change gives the
        // user feedback in place of a refresh.
        if (!processProgress.IsCancellationRequested)
        {
            button.Text = Localizations.I18n("Canceling...");
            processProgress.RequestCancellation();
        }
    }

    /// <summary>
    /// Forwards the interface's Shown event to the dialog's own Shown event.
    /// </summary>
    event EventHandler<EventArgs> IProgressForm.Shown
    {
        add => Shown += value;
        remove => Shown -= value;
    }
}

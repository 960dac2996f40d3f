/*
 * Builds a demo form, with only a close button, whose buttons open other demo forms, show each
 * kind of message dialog, and run progress dialogs under different conditions. The injected dialog
 * manager, dialogs service and demo part providers are passed on to the demo forms that need them.
 * The URL resolver supplies the help link for the error dialog. Progress scenarios fake work with
 * Thread.Sleep inside step or operation callbacks, so their running times follow from step counts
 * and sleep lengths.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework.Test;

public class UIFrameworkDialogsDemo : DefaultFormSpec
{
    private readonly IDialogManager dialogManager;
    private readonly IDialogs dialogs;
    private readonly IUrlResolver urlResolver;
    /// <summary>
    /// Used only by being passed on to the controls demo.
    /// </summary>
    private readonly IEnumerable<IUIFrameworkControlsDemoPartProvider> uiFrameworkControlsDemoPartProviders;

    public UIFrameworkDialogsDemo(
        IDialogManager dialogManager,
        IDialogs dialogs,
        IUrlResolver urlResolver,
        IEnumerable<IUIFrameworkControlsDemoPartProvider> uiFrameworkControlsDemoPartProviders)
    {
        this.dialogManager = dialogManager;
        this.dialogs = dialogs;
        this.urlResolver = urlResolver;
        this.uiFrameworkControlsDemoPartProviders = uiFrameworkControlsDemoPartProviders;
    }

    public override string Title => Localizations.NotI18n("UIFramework Dialogs Demo");

    public override int Width => 300;

    public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        => new[] {new CloseButton(true, false, true)};

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
        // Each demo form is built anew on every click, so no state carries over between openings.
        AddButton(grp, "Controls demo",
            () => dialogManager.ShowEtoDialog(new UIFrameworkControlsDemo(dialogs, uiFrameworkControlsDemoPartProviders, dialogManager)));
        AddButton(grp, "Focus demo",
            () => dialogManager.ShowEtoDialog(new UIFrameworkFocusDemo(dialogs)));
        AddButton(grp, "Buttons demo",
            () => dialogManager.ShowEtoDialog(new UIFrameworkButtonsDemo(dialogs)));
        AddButton(grp, "Validations demo",
            () => dialogManager.ShowEtoDialog(new UIFrameworkValidationsDemo()));
        AddButton(grp, "Styling demo",
            () => dialogManager.ShowEtoDialog(new UIFrameworkStylingDemo(dialogs)));
        AddButton(grp, "Tab Control demo",
            () => dialogManager.ShowEtoDialog(new UIFrameworkTabControlDemo()));

        AddButton(grp, "Info dialog", ShowInfoDialog);

        AddButton(grp, "Warning dialog with details", ShowWarningDialogWithDetails);

        AddButton(grp, "Error dialog with link", ShowErrorDialogWithLink);

        AddButton(grp, "Question dialog", ShowQuestionDialog);

        // dialogs.Info is the callback, so the info dialog is requested from a thread pool thread,
        // not from the thread that handled the click.
        AddButton(grp, "Dialog from background thread",
            () => ShowDialogFromBackgroundThread(dialogs.Info));

        // Opens a save dialog with no owner window and ignores its result.
        AddButton(grp, "File dialog",
            () => new SaveFileDialog().ShowDialog(null));

        // Two steps of 500 ms, about one second, with no cancel. The 10-step variant below runs
        // about five seconds and allows cancel.
        AddButton(grp, "Progress with 2 steps",
            () => ShowProgressDialog(steps: 2, allowCancel: false));

        AddButton(grp, "Progress with 10 steps", 
            () => ShowProgressDialog(steps: 10, allowCancel: true));

        AddButton(grp, "Progress with dynamic message", 
            onClick: ShowProgressDialogWithDynamicMessage);

        AddButton(grp, "Progress with truncated message", 
            onClick: ShowProgressDialogWithTruncatedMessage);
        
        AddButton(grp, "Progress with fast operation",
            () => ShowProgressDialogWithFastOperation(startFromTask: false));

        AddButton(grp, "Progress with fast operation (started async)",
            () => ShowProgressDialogWithFastOperation(startFromTask: true));

        AddButton(grp, "Progress with an error",
            onClick: ShowProgressDialogWithError);

        AddButton(grp, "Progress with an unrelated popup dialog",
            ShowProgressDialogWithUnrelatedPopupDialog);
    }

    /// <summary>
    /// Every button in this form goes through here, so each label is wrapped with
    /// Localizations.NotI18n before it reaches the group.
    /// </summary>
    private static void AddButton(IGroup grp, string name, Action onClick)
    {
        grp.AddButton(Localizations.NotI18n(name), onClick);
    }

    private void ShowInfoDialog()
    {
        dialogs.Info(Localizations.NotI18n(
            "Lorem Ipsum is simply dummy text of the printing and typesetting industry. " +
            "Lorem Ipsum has been the industry's standard dummy text ever since the 1500s, " +
            "when an unknown printer took a galley of type and scrambled it to make a type specimen book. " +
            "It has survived not only five centuries, but also the leap into electronic typesetting, " +
            "remaining essentially unchanged."));
    }

    private void ShowWarningDialogWithDetails()
    {
        dialogs.Warning(
            Localizations.NotI18n(
                "Lorem Ipsum is simply dummy text of the printing and typesetting industry. " +
                "Lorem Ipsum has been the industry's standard dummy text ever since the 1500s, " +
                "when an unknown printer took a galley of type and scrambled it to make a type specimen book. " +
                "It has survived not only five centuries, but also the leap into electronic typesetting, " +
                "remaining essentially unchanged."),
            Localizations.NotI18n(
                "It is a long established fact that a reader will be distracted by the readable content " +
                "of a page when looking at its layout. The point of using Lorem Ipsum is that it has " +
                "a more-or-less normal distribution of letters, as opposed to using " +
                "'Content here, content here', making it look like readable English."));
    }

    private void ShowErrorDialogWithLink()
    {
        dialogs.Error(
            Localizations.NotI18n(
                "Lorem Ipsum is simply dummy text of the printing and typesetting industry. " +
                "Lorem Ipsum has been the industry's standard dummy text ever since the 1500s, " +
                "when an unknown printer took a galley of type and scrambled it to make a type specimen book. " +
                "It has survived not only five centuries, but also the leap into electronic typesetting, " +
                "remaining essentially unchanged."),
            Localizations.NotI18n(
                "It is a long established fact that a reader will be distracted by the readable content " +
                "of a page when looking at its layout. The point of using Lorem Ipsum is that it has " +
                "a more-or-less normal distribution of letters, as opposed to using " +
                "'Content here, content here', making it look like readable English."),
            Localizations.NotI18n("Please read the manual"), urlResolver.GetAbsoluteHelpPageUrl("studio-pro-overview"));
    }

    private void ShowQuestionDialog()
    {
        // Offers Yes and No. The final argument is the plain string "No", matching the text of the
        // second option.
        dialogs.AskQuestion(
            Localizations.NotI18n(
                "Question dialogs do not have a close button in the title bar, to force the user to " +
                "explicitly answer the question. For the same reason, it is not possible to close a " +
                "question dialog with the <Esc> or the <Ctrl+F4> keyboard shortcuts."),
            Localizations.NotI18n(
                "Lorem Ipsum is simply dummy text of the printing and typesetting industry. " +
                "Lorem Ipsum has been the industry's standard dummy text ever since the 1500s, " +
                "when an unknown printer took a galley of type and scrambled it to make a type specimen book. " +
                "It has survived not only five centuries, but also the leap into electronic typesetting, " +
                "remaining essentially unchanged. It is a long established fact that a reader will be distracted " +
                "by the readable content of a page when looking at its layout. The point of using Lorem Ipsum is " +
                "that it has a more-or-less normal distribution of letters, as opposed to using " +
                "'Content here, content here', making it look like readable English."),
            [Localizations.NotI18n("Yes"), Localizations.NotI18n("No")],
            "No");
    }

    /// <summary>
    /// Takes the caller's thread id before Task.Run, so the message can set it beside the pool
    /// thread's id. The task is not awaited, so the click handler returns at once and the dialog is
    /// requested later from the background thread.
    /// </summary>
    private static void ShowDialogFromBackgroundThread(Action<LocalizableString> showDialogAction)
    {
        var mainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;

        Task.Run(() =>
        {
            var backgroundThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;

            var message = Localizations.NotI18n(
                $"The main thread id is: {mainThreadId}. The current thread id is: {backgroundThreadId}.");

            showDialogAction(message);
        });
    }

    /// <summary>
    /// Each step sleeps 500 ms, so the total is about steps × 0.5 s. allowCancel is passed to the
    /// Process constructor.
    /// </summary>
    private static void ShowProgressDialog(int steps, bool allowCancel)
    {
        var process = new Process("Progress", allowCancel);
        for (int i = 0; i < steps; i++)
        {
            process.AddStep(Localizations.NotI18n($"Step {i}"), false,
                _ => System.Threading.Thread.Sleep(500));
        }

        ProgressUtil.Run(process);
    }
    
    private static void ShowProgressDialogWithDynamicMessage()
    {
        ProgressUtil.Do(true, false, info =>
        {
            var message = "Lorem Ipsum is simply dummy text of the printing and typesetting industry. It has survived not only five centuries, but also the leap into electronic typesetting, remaining essentially unchanged.";

            info.ReportMessage(Localizations.NotI18n(message));

            // Each pass reports one more character of the message and a percentage. Example: with
            // a 200-character message, i = 99 gives (long)(99 / 200f * 100) = 49. The last pass
            // reaches at most 99, so the report of 100 after the loop is what fills the bar.
            for (int i = 0; i < message.Length; i++)
            {
                info.ReportMessage(Localizations.NotI18n(message.Substring(0, i + 1)));
                info.ReportProgress((long) (i / (float) message.Length * 100), 100);
                System.Threading.Thread.Sleep(20);
            }

            // Waits 1 s, then holds the final message at 100% for 3 s before the operation
            // returns.
            System.Threading.Thread.Sleep(1000);

            info.ReportMessage(Localizations.NotI18n("That is all folks!"));
            info.ReportProgress(100, 100);

            System.Threading.Thread.Sleep(3000);
        });
    }
    
    private static void ShowProgressDialogWithTruncatedMessage()
    {
        ProgressUtil.Do(false, false, info =>
        {
            var message = "";
            // Appends the 39-character sentence 26 times, ending at 1014 characters, just over the
            // 1000 the text names.
            while (message.Length < 1000)
            {
                message += "Message is limited to 1000 characters. ";
            }

            info.ReportMessage(Localizations.NotI18n(message));
            // Progress stays at 0 for the 3 s sleep, so only the long message changes what the
            // dialog shows.
            info.ReportProgress(0, 100);

            System.Threading.Thread.Sleep(3000);
        });
    }
    
    private static void ShowProgressDialogWithFastOperation(bool startFromTask)
    {
        var message = Localizations.NotI18n("It is too bad that you can read this, since the operation is really fast.");

        // With startFromTask, Do runs on a pool thread and the task from Task.Run is thrown away,
        // so the click handler can return before the operation starts or ends. Otherwise Do is
        // called directly on the click's thread.
        if (startFromTask)
        {
            Task.Run(() =>
            {
                return ProgressUtil.Do(message, false, false, _ => {});
            });
        }
        else
        {
            ProgressUtil.Do(message, false, false, _ => {});    
        }
    }
    
    /// <summary>
    /// The operation throws a bare Exception with no message, which shows how Do reacts to a
    /// failure that carries no text.
    /// </summary>
    private static void ShowProgressDialogWithError()
    {
        ProgressUtil.Do(false, false, _ =>
        {
            throw new Exception();
        });
    }

    private void ShowProgressDialogWithUnrelatedPopupDialog()
    {
        // Eto's UITimer interval is in seconds, so the popup is due about 3 s into a run of ten 1
        // s steps, about 10 s. The timer is started before Run so it can fire while the progress
        // dialog is open.
        var timer = new UITimer(OnPopupTimerElapsed)
        {
            Interval = 3
        };

        timer.Start();

        var process = new Process("Progress", false);
        for (int i = 0; i < 10; i++)
        {
            process.AddStep(Localizations.NotI18n($"Step {i}"), false,
                _ => System.Threading.Thread.Sleep(1000));   
        }
        
        ProgressUtil.Run(process);
    }

    /// <summary>
    /// Stops the timer first, so the popup appears once rather than every 3 s.
    /// </summary>
    private void OnPopupTimerElapsed(object sender, EventArgs e)
    {
        (sender as UITimer)?.Stop();
        // A 'modal' dialog should pop up on top of the progress dialog.
        dialogs.Info(Localizations.NotI18n($"This dialogs pops up on top of the progress dialog.{Environment.NewLine}{Environment.NewLine}It should stay visible after the progress dialog closes."));
    }
}

/*
 * Shows unhandled exceptions to the user, either as a transient notification or as a modal Oops
 * dialog. Exceptions that arrive before the GUI thread displays them are collected in a set that
 * treats exceptions with identical text as duplicates. Only the first one schedules work on the
 * GUI thread, which then shows that exception alone or all collected ones wrapped in an
 * AggregateException. The notification is used only outside debug, when notifications can appear
 * immediately and automation mode is off; otherwise the dialog opens directly.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core.View.AutomationMode;
using Zenranix.Modeler.Core.View.Notifications;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View.ExceptionHandling;

[Service]
internal class UnhandledExceptionDisplayer : IUnhandledExceptionDisplayer
{
    private const int EXCEPTION_NOTIFICATION_TIMEOUT = 8;
    private readonly IOopsCrashAnalyticsEventSender oopsCrashAnalyticsEventSender;
    private readonly INotificationManager notificationManager;
    private readonly IOptionProvider optionProvider;
    private readonly IGuiThreadExecutor guiThreadExecutor;
    private readonly HashSet<Exception> pendingExceptions;

    /// <summary>
    /// Virtual so that a subclass can force the dialog path instead of the notification.
    /// </summary>
    internal virtual bool IsDebug => false;

    private bool ShowNotification => !IsDebug && notificationManager.CanShowNotificationsImmediately && !optionProvider.Options.IsOptionSpecified<AutomationModeOption>();

    public UnhandledExceptionDisplayer(IOopsCrashAnalyticsEventSender oopsCrashAnalyticsEventSender, INotificationManager notificationManager, IOptionProvider optionProvider,
        IGuiThreadExecutor guiThreadExecutor)
    {
        this.oopsCrashAnalyticsEventSender = oopsCrashAnalyticsEventSender;
        this.notificationManager = notificationManager;
        this.optionProvider = optionProvider;
        this.guiThreadExecutor = guiThreadExecutor;
        // Equality and hash both come from ToString, so the same exception type, message and stack
        // trace reported twice counts once.
        var exceptionComparer = new GenericEqualityComparer<Exception>((e1, e2) => e1.ToString() == e2.ToString(), e => e.ToString().GetHashCode());
        pendingExceptions = new HashSet<Exception>(exceptionComparer);
    }

    public int PendingExceptionCount => pendingExceptions.Count;

    public Task ShowExceptionAsync(Exception exception)
    {
        // Read before Add: if a display is already scheduled, this exception only joins the
        // pending set and the scheduled callback picks it up.
        var isFirstPendingException = pendingExceptions.Count == 0;

        pendingExceptions.Add(exception);

        if (!isFirstPendingException)
        {
            return Task.CompletedTask;
        }

        return guiThreadExecutor.ExecuteAsyncAsTask(() =>
        {
            // For example, if three distinct exceptions arrive before the callback runs, one
            // AggregateException with three inner exceptions is shown. With only one pending, the
            // original exception is shown unwrapped.
            var exceptionToBeDisplayed = pendingExceptions.Count > 1
                ? new AggregateException(pendingExceptions)
                : exception;
            // Clearing before display lets an exception raised while the dialog is open schedule
            // a display of its own.
            pendingExceptions.Clear();
            DoShowException(exceptionToBeDisplayed);
        }, true);
    }

    private void DoShowException(Exception exception)
    {
        if (ShowNotification)
        {
            ShowExceptionNotification(exception);
            return;
        }

        ShowDebugExceptionDialog(exception);
    }

    private void ShowExceptionNotification(Exception exception)
    {
        var buttons = new List<INotificationButtonViewModel>
        {
            new NotificationButtonViewModel(() => ShowDebugExceptionDialog(exception), "Details", NotificationButtonSize.Small, NotificationButtonType.Secondary)
        };

        if (oopsCrashAnalyticsEventSender.ForceSendIsRequired())
        {
            buttons.Add(
                new NotificationButtonViewModel(() => { oopsCrashAnalyticsEventSender.ForceSend(exception, true); },
                    "Send report", NotificationButtonSize.Medium, NotificationButtonType.Secondary));
        }

        notificationManager.Show("Unexpected Error", "Something went wrong in Studio Pro, see Details for more information.", EtoIcons.Error_32, buttons, EXCEPTION_NOTIFICATION_TIMEOUT);
    }

    private void ShowDebugExceptionDialog(Exception exception)
    {
        var dialog = new UnhandledExceptionDialog(exception, oopsCrashAnalyticsEventSender);
        var mainForm = Application.Instance.MainForm;
        // The main form becomes the owner only when it exists and is visible; otherwise the dialog
        // opens without an owner.
        if (mainForm != null && mainForm.Visible)
        {
            dialog.Owner = mainForm;
        }

        dialog.ShowModal();
    }
}

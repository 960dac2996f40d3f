/*
 * Routes every notification request into a single stack shown over the main window. Each public
 * Show overload builds an INotificationViewModel from a title, message and icon, plus an optional
 * link, buttons and timeout. All of them funnel into the private Show. That method drops the
 * request when the disable-notifications option is present. Otherwise it shows the notification at
 * once, or queues it until the main window's Shown event fires. The queue and the shown flag are
 * shared between callers and the Shown handler, so both are touched under lockObject, and display
 * is always dispatched to the GUI thread through guiThreadExecutor.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Urls;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View.Notifications;

[Service]
internal class NotificationManager : INotificationManager
{
    private readonly IGuiThreadExecutor guiThreadExecutor;
    private readonly INotificationViewModelFactory notificationViewModelFactory;
    private readonly INotificationStackViewModel notificationStackViewModel;
    private readonly IMainWindowManager mainWindowManager;
    private readonly IOptionProvider optionProvider;
    /// <summary>
    /// Holds notifications requested before the main window was shown; OnMainWindowShown drains
    /// them in arrival order.
    /// </summary>
    private readonly Queue<INotificationViewModel> pendingNotificationsQueue = new Queue<INotificationViewModel>();
    private readonly object lockObject = new object();

    /// <summary>
    /// Set once, under lockObject, when the main window is first shown; nothing sets it back to
    /// false.
    /// </summary>
    private bool isMainWindowShown;

    public NotificationManager(
        IGuiThreadExecutor guiThreadExecutor,
        INotificationViewModelFactory notificationViewModelFactory,
        INotificationStackViewModel notificationStackViewModel,
        IMainWindowManager mainWindowManager,
        IOptionProvider optionProvider)
    {
        this.guiThreadExecutor = guiThreadExecutor;
        this.notificationViewModelFactory = notificationViewModelFactory;
        this.notificationStackViewModel = notificationStackViewModel;
        this.mainWindowManager = mainWindowManager;
        this.optionProvider = optionProvider;

        // A window shown later triggers the queue drain; the handler unsubscribes itself after its
        // first call.
        this.mainWindowManager.Shown += OnMainWindowShown;
    }

    /// <summary>
    /// True only when the option is absent and the main window has been shown; otherwise Show would
    /// drop or queue the notification.
    /// </summary>
    public bool CanShowNotificationsImmediately => AreNotificationsEnabled && isMainWindowShown;

    public Guid Show(LocalizableString title, LocalizableString message, Image icon, LocalizableString urlTitle,
        Uri urlAddress, NotificationExternalLinkSubject subject, int? timeout = null)
    {
        var notificationViewModel = notificationViewModelFactory.Create(title, message);
        notificationViewModel.Image = icon;
        // The subject's caption becomes the analytics metadata, the same way the
        // subject-and-buttons overload builds it.
        notificationViewModel.UrlDetails =
            new UrlDetails(urlAddress, urlTitle, new AnalyticsMetaData(subject.GetCaption()));
        // A null timeout leaves Duration null, so the notification stays until it is closed.
        notificationViewModel.Duration = timeout;

        return Show(notificationViewModel);
    }

    public Guid Show(LocalizableString title, LocalizableString message, Image icon, int? timeout = null)
    {
        var notificationViewModel = notificationViewModelFactory.Create(title, message);
        notificationViewModel.Image = icon;
        notificationViewModel.Duration = timeout;

        return Show(notificationViewModel);
    }

    public Guid Show(LocalizableString title, LocalizableString message, Image icon,
        IEnumerable<INotificationButtonViewModel> buttons, int? timeout = null)
    {
        var notificationViewModel = notificationViewModelFactory.Create(title, message);
        notificationViewModel.Image = icon;
        notificationViewModel.Duration = timeout;
        notificationViewModel.Buttons = buttons;

        return Show(notificationViewModel);
    }

    public Guid Show(LocalizableString title, LocalizableString message, Image icon,
        LocalizableString urlTitle, Uri urlAddress, AnalyticsMetaData analyticsMetaData,
        IEnumerable<INotificationButtonViewModel> buttons, int? timeout = null)
    {
        var notificationViewModel = notificationViewModelFactory.Create(title, message);
        notificationViewModel.Image = icon;
        notificationViewModel.UrlDetails =
            new UrlDetails(urlAddress, urlTitle, analyticsMetaData);
        notificationViewModel.Duration = timeout;
        notificationViewModel.Buttons = buttons;

        return Show(notificationViewModel);
    }

    public Guid Show(LocalizableString title, LocalizableString message, Image icon,
        LocalizableString urlTitle, Uri urlAddress, NotificationExternalLinkSubject subject,
        IEnumerable<INotificationButtonViewModel> buttons, int? timeout = null)
    {
        // Wraps the subject's caption in AnalyticsMetaData and delegates to the metadata overload.
        return Show(title, message, icon, urlTitle, urlAddress, new AnalyticsMetaData(subject.GetCaption()),
            buttons, timeout);
    }

    /// <summary>
    /// Closes a notification by id on the GUI thread. It does nothing when notifications are
    /// disabled or when the id is not in the stack, which includes a notification still waiting in
    /// the queue.
    /// </summary>
    public void Close(Guid notificationId)
    {
        if (!AreNotificationsEnabled)
        {
            return;
        }

        var notificationToClose = notificationStackViewModel.GetItemById(notificationId);
        if (notificationToClose.HasValue)
        {
            guiThreadExecutor.Execute(() => notificationToClose.Value.Close());
        }
    }

    /// <summary>
    /// The Id is returned even when notifications are disabled, so callers always get a handle;
    /// Close with it then returns early.
    /// </summary>
    private Guid Show(INotificationViewModel notificationViewModel)
    {
        if (!AreNotificationsEnabled)
        {
            return notificationViewModel.Id;
        }

        // The lock makes the check of isMainWindowShown and the enqueue atomic with the drain in
        // OnMainWindowShown, so an item cannot be enqueued after the queue has been emptied.
        lock (lockObject)
        {
            if (isMainWindowShown)
            {
                ShowNotification(notificationViewModel);
            }
            else
            {
                pendingNotificationsQueue.Enqueue(notificationViewModel);
            }
        }

        return notificationViewModel.Id;
    }

    /// <summary>
    /// A new NotificationStack window is created only while the stack view model is not Visible;
    /// the stack then places the notification first.
    /// </summary>
    private void ShowNotification(INotificationViewModel notificationViewModel)
    {
        guiThreadExecutor.Execute(() =>
        {
            if (!notificationStackViewModel.Visible)
            {
                // The window reference is discarded here; the constructor binds the window to the
                // shared view model and subscribes to its events.
                var _ = new NotificationStack(mainWindowManager, notificationStackViewModel,
                    new NotificationItemTemplateBuilder());
            }

            notificationStackViewModel.ShowNotification(notificationViewModel);
        });
    }

    private void OnMainWindowShown()
    {
        lock (lockObject)
        {
            isMainWindowShown = true;
            // Unsubscribing turns later Shown events into no-ops for this manager.
            mainWindowManager.Shown -= OnMainWindowShown;

            // The drain runs inside the lock, so a concurrent Show waits until every queued item
            // has been handed to the GUI thread.
            while (pendingNotificationsQueue.Count > 0)
            {
                ShowNotification(pendingNotificationsQueue.Dequeue());
            }
        }
    }

    /// <summary>
    /// Evaluated on each access, so the option is read afresh rather than cached.
    /// </summary>
    private bool AreNotificationsEnabled => !optionProvider.Options.IsOptionSpecified<NotificationsDisabledOption>();
}

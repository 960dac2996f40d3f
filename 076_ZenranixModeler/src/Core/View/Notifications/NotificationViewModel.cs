/*
 * Holds one notification's content and lifecycle: a unique Id, an optional link, buttons and
 * duration, and an optional UITimer that closes it. Close stops the timer and raises
 * CloseRequested, which the stack view model handles by removing the item.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.ViewModels;
using System;
using Zenranix.Modeler.Core.View.Urls;
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.Notifications;

public class NotificationViewModel : ViewModel, INotificationViewModel
{
    /// <summary>
    /// Set by Close so that a timer tick arriving afterwards does nothing.
    /// </summary>
    private bool closing;

    public event Action<INotificationViewModel>? CloseRequested;

    public LocalizableString Title { get; }

    public LocalizableString Message { get; }

    public UrlDetails? UrlDetails { get; set; }

    public int? Duration { get; set; }

    public Guid Id { get; } = Guid.NewGuid();

    /// <summary>
    /// Used when no icon is assigned.
    /// </summary>
    public Image Image { get; set; } = EtoIcons.GenericAnnouncement;

    public IEnumerable<INotificationButtonViewModel>? Buttons { get; set; }

    private UITimer? timer;

    public NotificationViewModel(LocalizableString title, LocalizableString message)
    {
        ValidateMore.LocalizableStringArgument(title, nameof(title));
        ValidateMore.LocalizableStringArgument(message, nameof(message));

        Title = title;
        Message = message;
    }

    public void Close()
    {
        closing = true;

        if (timer is not null)
        {
            timer.Stop();
            timer.Elapsed -= OnTimerElapsed;
        }

        CloseRequested?.Invoke(this);
    }

    /// <summary>
    /// Without a Duration no timer is created and the notification waits for a manual close; Eto's
    /// UITimer interval is in seconds.
    /// </summary>
    public void StartTimer()
    {
        if (!Duration.HasValue)
        {
            return;
        }

        timer = new UITimer { Interval = Duration.Value };
        timer.Elapsed += OnTimerElapsed;
        timer.Start();
    }

    private void OnTimerElapsed(object? sender, EventArgs e)
    {
        if (closing)
        {
            return;
        }

        timer!.Stop();

        Close();
    }
}

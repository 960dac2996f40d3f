/*
 * Bindable state for a notification bar: icon, message, type, an optional action button with its
 * text and command, a close button flag and visibility. Each property raises change notifications
 * through SetField. A new bar starts visible as a warning and gets a unique ID.
 */
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;
using System;
using System.Windows.Input;
using Eto.Drawing;

namespace Zenranix.Modeler.Controls.NotificationBar;

public class NotificationBarViewModel : ViewModel
{
    private Image icon;
    public Image Icon
    {
        get { return icon; }
        set { SetField(ref icon, value); }
    }

    private LocalizableString message;
    public LocalizableString Message
    {
        get { return message; }
        set { SetField(ref message, value); }
    }

    private bool visible;
    public bool Visible
    {
        get { return visible; }
        set { SetField(ref visible, value); }
    }

    private NotificationBarType notificationBarType;
    public NotificationBarType NotificationBarType
    {
        get { return notificationBarType; }
        set { SetField(ref notificationBarType, value); }
    }

    private LocalizableString buttonText;
    public LocalizableString ButtonText
    {
        get { return buttonText; }
        set { SetField(ref buttonText, value); }
    }

    private ICommand buttonCommand;
    public ICommand ButtonCommand
    {
        get { return buttonCommand; }
        set { SetField(ref buttonCommand, value); }
    }

    private bool hasCloseButton;
    public bool HasCloseButton
    {
        get { return hasCloseButton; }
        set { SetField(ref hasCloseButton, value); }
    }

    /// <summary>
    /// Generated once per instance and never changed, so it can tell bars apart even when their
    /// content is equal.
    /// </summary>
    public Guid ID { get; } = Guid.NewGuid();

    public NotificationBarViewModel()
    {
        // The defaults are set through the properties, so they go through SetField like later
        // changes.
        Visible = true;
        NotificationBarType = NotificationBarType.Warning;
    }
}

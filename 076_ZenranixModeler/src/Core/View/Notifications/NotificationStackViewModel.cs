/*
 * Holds the list of visible notifications and drives the popup that shows them at the top-right of
 * the main window. Notifications are inserted newest first. The collection's change handler hooks
 * each item's CloseRequested so the item removes itself. It also shows the popup while any items
 * remain and hides it when the list is empty. Main window moves and resizes are relayed as
 * LocationUpdateRequired so the dialog can recompute its height and position.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Containers.Bindable;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Zenranix.Modeler.Core.View.Notifications;

[Service]
internal class NotificationStackViewModel : PopupViewModel, INotificationStackViewModel
{
    private readonly IMainWindowManager mainWindowManager;
    private readonly ObservableCollection<INotificationViewModel> notifications = new ObservableCollection<INotificationViewModel>();

    public event Action? LocationUpdateRequired;

    /// <summary>
    /// Same value as NotificationStyling.WIDTH.
    /// </summary>
    public override int Width => 360;

    protected override Point Offset
    {
        // A small adjustment added to the computed location, chosen by platform and, on Windows,
        // by full-screen or maximized state.
        get
        {
            if (!OperatingSystem.IsWindows())
            {
                return new Point(-8, -3);
            }

            if (mainWindowManager.IsFullScreen)
            {
                return new Point(-13, 5);
            }

            return mainWindowManager.IsMaximized ? new Point(-15, 7) : new Point(-8, 0);
        }
    }

    /// <summary>
    /// The stack stays up when focus moves elsewhere.
    /// </summary>
    public override bool HideOnFocusLost => false;

    protected override bool RestrictLocationToScreen => false;

    public IEnumerable<INotificationViewModel> DataStore => notifications;

    public NotificationStackViewModel(IMainWindowManager mainWindowManager)
    {
        this.mainWindowManager = mainWindowManager;

        notifications.CollectionChanged += OnCollectionChanged;
        mainWindowManager.SizeChanged += OnLocationUpdateRequired;
        mainWindowManager.LocationChanged += OnLocationUpdateRequired;
    }

    /// <summary>
    /// An unknown id makes FirstOrDefault return null, which is what Option.From receives.
    /// </summary>
    public Option<INotificationViewModel> GetItemById(Guid id)
    {
        return Option.From(notifications.FirstOrDefault(viewModel => viewModel.Id == id));
    }

    public void ShowNotification(INotificationViewModel notificationViewModel)
    {
        // Index 0 puts the newest notification at the top of the stack.
        notifications.Insert(0, notificationViewModel);
    }

    private void OnLocationUpdateRequired()
    {
        LocationUpdateRequired?.Invoke();
    }

    /// <summary>
    /// Only Add and Remove change CloseRequested subscriptions, while visibility is re-evaluated
    /// after every kind of change.
    /// </summary>
    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == NotifyCollectionChangedAction.Add)
        {
            foreach (var newItem in e.NewItems!)
            {
                ((INotificationViewModel)newItem).CloseRequested += OnNotificationCloseRequested;
            }
        }

        if (e.Action == NotifyCollectionChangedAction.Remove)
        {
            foreach (var oldItem in e.OldItems!)
            {
                ((INotificationViewModel)oldItem).CloseRequested -= OnNotificationCloseRequested;
            }
        }

        if (notifications.Any())
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    private void OnNotificationCloseRequested(INotificationViewModel notificationViewModel)
    {
        notifications.Remove(notificationViewModel);
    }

    /// <summary>
    /// Example on Windows, neither full screen nor maximized (offset -8,0), with the window's
    /// top-right at (1000,100) and content at (0,0): x = 1000-360-0-1-8 = 631, and y = 100+40-0+1+0
    /// = 141.
    /// </summary>
    protected override Point GetDesiredLocation(Rectangle popupContentBoundingBox)
    {
        var appWindowBounds = mainWindowManager.WindowBounds;
        var dragBarHeight = mainWindowManager.IsFullScreen ? 32 : 40;
        var popupContentTopLeft = popupContentBoundingBox.TopLeft;

        // Subtracting Width from the window's right edge keeps the popup inside the window's right
        // side.
        var x = appWindowBounds.TopRight.X - Width - popupContentTopLeft.X - 1 + Offset.X;
        var y = appWindowBounds.TopRight.Y + dragBarHeight - popupContentTopLeft.Y + 1 + Offset.Y;

        return new Point(x, y);
    }
}

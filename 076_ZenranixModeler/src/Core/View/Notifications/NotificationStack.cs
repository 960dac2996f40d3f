/*
 * A transparent dialog, owned by the main form and not taking focus, that hosts the notification
 * list and follows an INotificationStackViewModel. The constructor binds the dialog's visibility
 * and the container's items to the view model. It then runs the load lifecycle so the content gets
 * its size, and repositions the dialog whenever the content resizes or the view model asks. When
 * the view model raises Closed, the dialog unbinds, drops its handlers, disposes its container and
 * closes.
 */
using System;
using System.Runtime.InteropServices;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Containers.Bindable;
using Zenranix.Modeler.Controls.Containers;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Core.Gui;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Notifications;

internal class NotificationStack : TransparentDialog
{
    private readonly IMainWindowManager mainWindowManager;

    private INotificationStackViewModel ViewModel
    {
        get => (INotificationStackViewModel)DataContext;
        set => DataContext = value;
    }

    public NotificationStack(
        IMainWindowManager mainWindowManager,
        INotificationStackViewModel viewModel,
        IItemTemplateBuilder<NotificationView, INotificationViewModel> notificationItemTemplateBuilder)
    {
        Title = "Notification Stack";

        this.mainWindowManager = mainWindowManager;

        ViewModel = viewModel;
        Style = NotificationStyling.WINDOW_STYLE;

        StackLayout stackLayout = new StackLayout { Style = NotificationStyling.OUTER_STACK_LAYOUT_STYLE };

        var notificationContainer =
            new BindableContainer<NotificationView, INotificationViewModel>(
                new StackLayoutAdapter(stackLayout), notificationItemTemplateBuilder);
        Content = notificationContainer;

        // One-way binding: the dialog shows and hides as the view model's Visible changes, never
        // the reverse.
        this.BindDataContext(popup => popup.Visible, (INotificationStackViewModel vm) => vm.Visible, DualBindingMode.OneWay);
        notificationContainer.BindDataContext(container => container.DataStore, (INotificationStackViewModel vm) => vm.DataStore);

        ViewModel.LocationUpdateRequired += UpdatePopupLocation;
        ViewModel.Closed += OnClosed;
        // Adding or removing a notification changes the content size, which recomputes the
        // position.
        Content.SizeChanged += (_, _) => Location = GetLocation();

        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            // On macOS the height is applied again once the window has been shown.
            Shown += (_, _) => Height = GetHeight();
        }

        // Running the load steps by hand means OnLoad sizes the content before the dialog is first
        // displayed.
        if (!Loaded)
        {
            OnPreLoad(EventArgs.Empty);
            OnLoad(EventArgs.Empty);
            OnLoadComplete(EventArgs.Empty);
        }

        Owner = Eto.Forms.Application.Instance.MainForm;
        // Leaves focus in the main window when a notification appears.
        FocusOnShow = false;
    }

    /// <summary>
    /// Handlers are removed before closing because NotificationManager keeps the view model and may
    /// build a new dialog on it later.
    /// </summary>
    private void OnClosed()
    {
        Unbind();
        ViewModel.LocationUpdateRequired -= UpdatePopupLocation;
        ViewModel.Closed -= OnClosed;

        (Content as BindableContainer<NotificationView, INotificationViewModel>)?.Dispose();

        Close();
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        Content.Size = new global::Eto.Drawing.Size(ViewModel.Width, GetHeight());
    }

    /// <summary>
    /// Example: a client height of 800 gives 770, and a client height of 30 gives 0, which is
    /// returned as -1.
    /// </summary>
    private int GetHeight()
    {
        var height = mainWindowManager.ClientSize.Height - 28 - 2;

        // -1 means Auto height
        return height == 0 ? -1 : height;
    }

    private Point GetLocation()
    {
        return ViewModel.GetLocation(Content.Bounds);
    }

    private void UpdatePopupLocation()
    {
        Height = GetHeight();
        Location = GetLocation();
    }
}

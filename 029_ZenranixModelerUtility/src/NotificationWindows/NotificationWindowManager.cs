/*
 * Keeps at most one notification window open at a time, attached to a tool strip item and its
 * form. ShowNotification appends to the current window when allowMultiple is set and the same item
 * is targeted; otherwise it closes that window and builds a new one. Showing is deferred while the
 * owner form is minimized. The owner's Resize event shows a deferred window on restore and closes
 * it on minimize, and the window's Closed event clears all tracked state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Utility.NotificationWindows
{
    public enum NotificationArrowPosition
    {
        TopLeft,
        TopRight
    }

    public interface INotificationWindowManager
    {
        void ShowNotification(ToolStripItem controlToAttachTo, string message, Image icon = null, string linkMessage = "", Action linkAction = null, int timeout = 0, NotificationArrowPosition notificationPointerPosition = NotificationArrowPosition.TopLeft, bool allowMultiple = false);
        void ShowNotification(ToolStripItem controlToAttachTo, Notification notification, NotificationArrowPosition notificationPointerPosition = NotificationArrowPosition.TopLeft, bool allowMultiple = false);
        void CloseNotification();
    }

    [Service]
    public class NotificationWindowManager : INotificationWindowManager
    {
        private static readonly int DEFAULT_WIDTH = DpiUtil.DpiAware(350);
        /// <summary>
        /// All sizes scale through DpiAware; ARROW_SIZE_UNIT is the height of the arrow band that
        /// both NotificationWindow and NotificationArrow reserve.
        /// </summary>
        internal static readonly int ARROW_SIZE_UNIT = DpiUtil.DpiAware(10);
        internal static readonly int ICON_LEFT_MARGIN = DpiUtil.DpiAware(10);
        internal static readonly int MESSAGE_LEFT_MARGIN = DpiUtil.DpiAware(12);
        internal static readonly int MESSAGE_RIGHT_MARGIN = DpiUtil.DpiAware(21);
        internal static readonly int HORIZONTAL_OFFSET = DpiUtil.DpiAware(11);

        private NotificationWindow notificationWindow;
        /// <summary>
        /// Set whenever a window is created, true if the owner was minimized at that moment, so
        /// OnOwnerResized knows to show it later.
        /// </summary>
        private bool ownerIsMinimized;
        private Form ownerForm;
        private ToolStripItem attachedControl;

        public void ShowNotification(ToolStripItem controlToAttachTo, string message, Image icon = null, string linkMessage = "", Action linkAction = null, int timeout = 0, NotificationArrowPosition notificationPointerPosition = NotificationArrowPosition.TopLeft, bool allowMultiple = false)
        {
            ShowNotification(controlToAttachTo, new Notification(message, icon, timeout, linkMessage, linkAction), notificationPointerPosition, allowMultiple);
        }

        public void ShowNotification(ToolStripItem controlToAttachTo, Notification notification, NotificationArrowPosition notificationPointerPosition = NotificationArrowPosition.TopLeft, bool allowMultiple = false)
        {
            // With no item, no tool strip or no containing form there is nothing to anchor to, so
            // the call is silently ignored.
            if (controlToAttachTo?.Owner?.FindForm() == null)
            {
                return;
            }
            // A new window is built unless one exists, allowMultiple is true and the target is the
            // same item; e.g. two calls on one button with allowMultiple stack in one window,
            // while a call on a different button replaces it.
            if (notificationWindow == null || !allowMultiple || controlToAttachTo != attachedControl)
            {
                CloseNotification();

                ownerForm = controlToAttachTo.Owner.FindForm().ThrowIfNull();
                attachedControl = controlToAttachTo;
                notificationWindow = new NotificationWindow(this, controlToAttachTo, DEFAULT_WIDTH, notificationPointerPosition);
                // While the owner is minimized, the window is created but not positioned or shown;
                // OnOwnerResized does that on restore.
                if (ownerForm.WindowState != FormWindowState.Minimized)
                {
                    notificationWindow.SetStartLocation();
                    notificationWindow.Show();
                    ownerIsMinimized = false;
                }
                else
                {
                    ownerIsMinimized = true;
                }
                // Subscriptions are made per new window; CloseNotification and
                // OnNotificationWindowClosed remove the Resize handler again.
                ownerForm.Resize += OnOwnerResized;
                notificationWindow.Closed += OnNotificationWindowClosed;
            }
            // Runs in both branches, so the notification goes into the new window or the reused
            // one.
            notificationWindow.AddNotification(notification);
        }

        /// <summary>
        /// Unsubscribes before closing; the window's Closed handler then clears the tracked fields.
        /// </summary>
        public void CloseNotification()
        {
            if (notificationWindow != null)
            {
                ownerForm.Resize -= OnOwnerResized;
                notificationWindow.Close();
            }
        }

        /// <summary>
        /// Restoring from minimized shows a deferred window; minimizing closes the window rather
        /// than hiding it.
        /// </summary>
        private void OnOwnerResized(object sender, EventArgs eventArgs)
        {
            if (((Form)sender).WindowState != FormWindowState.Minimized && ownerIsMinimized)
            {
                if (notificationWindow != null)
                {
                    notificationWindow.SetStartLocation();
                    notificationWindow.Show();
                }
            }
            else if (((Form)sender).WindowState == FormWindowState.Minimized)
            {
                CloseNotification();
            }
        }

        /// <summary>
        /// Clears every reference so the next ShowNotification builds a fresh window; removing the
        /// Resize handler again does nothing if CloseNotification already removed it.
        /// </summary>
        private void OnNotificationWindowClosed(object sender, EventArgs eventArgs)
        {
            if (ownerForm != null)
            {
                ownerForm.Resize -= OnOwnerResized;
            }
            notificationWindow = null;
            attachedControl = null;
            ownerForm = null;
        }
    }
}

/*
 * Shows notifications as NotificationPopup instances through IPopupManager, using the
 * application's main form as the owner. Both public Show overloads build a NotificationViewModel
 * from their arguments. Only the first one sets UrlDetails. Both hand the view model to the
 * private Show, which runs the popup call on the GUI thread through IGuiThreadExecutor.
 */
#nullable enable
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Notifications;
using Zenranix.Modeler.Controls.Popups;

namespace Zenranix.Modeler.Core.View.Notifications
{
    [Service]
    public class NotificationManager : INotificationManager
    {
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IPopupManager popupManager;
        /// <summary>
        /// Read anew on every access, so it reflects whatever main form the application has at that
        /// time, which may be null.
        /// </summary>
        private static Form? MainWindow => Application.Instance.MainForm;

        public NotificationManager(IGuiThreadExecutor guiThreadExecutor, IPopupManager popupManager)
        {
            this.guiThreadExecutor = guiThreadExecutor;
            this.popupManager = popupManager;
        }

        public void Show(string title, string message, Image? icon, string urlTitle, Uri urlAddress, NotificationExternalLinkSubject subject, int? timeout = null)
        {
            var notificationViewModel = new NotificationViewModel(title, message)
            {
                Image = icon,
                UrlDetails = new UrlDetails(urlAddress, urlTitle, subject),
                Duration = timeout
            };

            Show(notificationViewModel);
        }

        public void Show(string title, string message, Image? icon, int? timeout = null)
        {
            var notificationViewModel = new NotificationViewModel(title, message)
            {
                Image = icon,
                Duration = timeout
            };
            
            Show(notificationViewModel);
        }

        /// <summary>
        /// MainWindow is read inside the lambda, so it is evaluated when the executor runs the
        /// action rather than when Show is called.
        /// </summary>
        private void Show(NotificationViewModel notificationViewModel)
        {
            guiThreadExecutor.Execute(() =>
            {
                popupManager.Show<NotificationPopup>(notificationViewModel, MainWindow);
            });
        }

        /// <summary>
        /// Unlike Show, this call goes to the popup manager directly rather than through
        /// guiThreadExecutor.
        /// </summary>
        public void Hide()
        {
            popupManager.Hide();
        }
    }
}

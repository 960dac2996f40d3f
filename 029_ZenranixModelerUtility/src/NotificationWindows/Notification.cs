/*
 * Holds one notification's content, optional link text and action, and timeout in seconds, plus
 * the panel and timer that NotificationWindow attaches when it displays it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Zenranix.Modeler.Utility.NotificationWindows
{
    public class Notification
    {
        public string message;
        public Image icon;

        public string linkMessage = "";
        public Action linkAction = null;
        public int timeout = 0;

        public Notification(string message, Image icon, int timeout, string linkMessage, Action linkAction)
        {
            this.message = message;
            this.icon = icon;

            this.linkMessage = linkMessage;
            this.linkAction = linkAction;
            this.timeout = timeout;
        }

        /// <summary>
        /// Set by NotificationWindow.AddNotification; timer stays null when timeout is not
        /// positive.
        /// </summary>
        public Control control;
        public Timer timer;
    }
}

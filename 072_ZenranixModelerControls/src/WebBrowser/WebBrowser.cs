/*
 * Wraps a platform browser as an Eto control whose properties and simple methods forward to the
 * IWebBrowserHandler. Events raised by the platform arrive through the callback in the partial
 * class and are re-raised to subscribers stored in Properties. Messages to the page go through a
 * WebBrowserMessageChannelBroker, which holds them per channel until the page reports that a
 * listener for that channel is registered. Two reserved message names from the page are consumed
 * here instead of being raised as Message events. Changing Address or a reload resets the broker,
 * so each channel must register again on the new page.
 */
using Zenranix.Modeler.Controls.DragDrop;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using System;
using System.Security;
using System.Text.Json;

namespace Zenranix.Modeler.Controls.WebBrowser
{
    [Eto.Handler(typeof(IWebBrowserHandler))]
    public partial class WebBrowser : Eto.Forms.Control
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Its sender lambda is the only place in this class that calls Handler.PostMessage,
        /// whether a message goes out at once or is flushed from a queue on registration.
        /// </summary>
        private readonly WebBrowserMessageChannelBroker messageChannelBroker;

        /// <summary>
        /// Keys under which each event's subscribers are stored in Properties; add, remove and
        /// trigger must use the same key.
        /// </summary>
        private const string PROCESS_CRASHED_EVENT = "WebBrowser.ProcessCrashed";
        private const string MESSAGE_EVENT = "WebBrowser.Message";
        private const string RELOAD_EVENT = "WebBrowser.Reload";
        private const string LOAD_ERROR_EVENT = "WebBrowser.LoadError";

        private const string MODELER_DRAG_STARTED_EVENT = "WebBrowser.ModelerDragStarted";
        private const string MODELER_DRAG_ENDED_EVENT ="WebBrowser.ModelerDragEnded";
        private const string REDIRECT_EVENT = "WebBrowser.Redirect";
        private const string PROXY_AUTHENTICATION_FAILED_EVENT = "WebBrowser.ProxyAuthenticationFailed";

        private const int CHANNEL_REGISTRATION_TIMEOUT_IN_SECONDS = 60;

        /// <summary>
        /// Hides the base Handler with the typed interface; the cast throws if the registered
        /// handler does not implement IWebBrowserHandler.
        /// </summary>
        private new IWebBrowserHandler Handler => (IWebBrowserHandler)base.Handler;

        public WebBrowser()
        {
            // The sender runs for immediate sends and for queue flushes alike; the IsDisposed
            // check drops messages once the control is disposed instead of calling its handler.
            messageChannelBroker = new(message => {
                if (!IsDisposed)
                {
                    Handler.PostMessage(message.message, message.data, message.channelID, message.options);
                }
            }, CHANNEL_REGISTRATION_TIMEOUT_IN_SECONDS);
        }

        public bool SuspendEnabled
        {
            get => Handler.SuspendEnabled;
            set => Handler.SuspendEnabled = value;
        }

        public event EventHandler<EventArgs> ProcessCrashed
        {
            add => Properties.AddEvent(PROCESS_CRASHED_EVENT, value);
            remove => Properties.RemoveEvent(PROCESS_CRASHED_EVENT, value);
        }

        private void OnProcessCrashed(EventArgs args) => Properties.TriggerEvent(PROCESS_CRASHED_EVENT, this, args);

        public event EventHandler<WebBrowserMessageEventArgs> Message
        {
            add => Properties.AddEvent(MESSAGE_EVENT, value);
            remove => Properties.RemoveEvent(MESSAGE_EVENT, value);
        }

        /// <summary>
        /// The callback runs this on the UI thread through AsyncInvoke. A registration notice opens
        /// the channel in the broker and flushes what was queued for it. A listener error is only
        /// logged. Neither reaches Message subscribers.
        /// </summary>
        protected virtual void OnMessage(WebBrowserMessageEventArgs args)
        {
            if (args.Message == "MessageListenerRegistered")
            {
                messageChannelBroker.RegisterChannelMessageListener(args.ChannelID);
            }
            else if(args.Message == "MessageListenerError")
            {
                // Data must hold a "message" entry naming the message that had no handler on the
                // page.
                string missingMessage = (string)args.Data["message"]!;
                LoggerUtil.Debug(logger, "Missing message handler for message '{0}' on channel '{1}'", missingMessage, args.ChannelID);
            }
            else
            {
                Properties.TriggerEvent(MESSAGE_EVENT, this, args);
            }
        }

        /// <summary>
        /// An empty channelID matches page messages whose channel arrived as null, since
        /// WebBrowserMessageEventArgs turns null into an empty string. A false result means the
        /// channel went unregistered past the timeout, and it is reported through the handler
        /// rather than thrown.
        /// </summary>
        public void PostMessage(string message, object? data = null, string channelID = "", JsonSerializerOptions options = null)
        {
            if (!messageChannelBroker.SendMessage(new MessageInformation(channelID, message, data, options)))
            {
                Handler.ReportError($"Channel {channelID} closed", $"No message listener has been registered for {CHANNEL_REGISTRATION_TIMEOUT_IN_SECONDS} seconds");
            }
        }

        /// <summary>
        /// Creates the native browser now, so it loads its address before it is first shown.
        /// </summary>
        public void CreateBrowser() => Handler.CreateBrowser();

		public event EventHandler<EventArgs> Reload
		{
			add => Properties.AddEvent(RELOAD_EVENT, value);
			remove => Properties.RemoveEvent(RELOAD_EVENT, value);
		}

		private void OnReload(EventArgs args)
        {
            // Resetting before the event means subscribers that post from their handler queue for
            // the new page instead of reusing channels registered by the old one.
            messageChannelBroker.Reset();
			Properties.TriggerEvent(RELOAD_EVENT, this, args);
		}

        public string Address
        {
            get => Handler.Address;
            set 
            {
                // Reset before navigating: the old page's channels are dropped, and messages
                // posted afterwards wait for the new page to register.
                messageChannelBroker.Reset();
                Handler.Address = value;
            }
        }
		public bool AllowReload
		{
			get => Handler.AllowReload;
			set => Handler.AllowReload = value;
		}

		/// <summary>
		/// This call does not reset the broker; only OnReload, invoked through the callback, does.
		/// </summary>
		public void ReloadBrowser(bool ignoreCache = false) => Handler.Reload(ignoreCache);

		public bool AllowDevTools
		{
			get => Handler.AllowDevTools;
			set => Handler.AllowDevTools = value;
        }

		public void ShowDevTools() => Handler.ShowDevTools();

		public bool IsPinchZoomEnabled
		{
			get => Handler.IsPinchZoomEnabled;
			set => Handler.IsPinchZoomEnabled = value;
		}

		public void ZoomTo(double zoomFactor) => Handler.ZoomTo(zoomFactor);

		public event EventHandler<EventArgs> LoadError
		{
			add => Properties.AddEvent(LOAD_ERROR_EVENT, value);
			remove => Properties.RemoveEvent(LOAD_ERROR_EVENT, value);
		}

		private void OnLoadError(EventArgs args)
		{
			Properties.TriggerEvent(LOAD_ERROR_EVENT, this, args);
		}

		public event EventHandler<DragStartedEventArgs> ModelerDragStarted
		{
			add => Properties.AddEvent(MODELER_DRAG_STARTED_EVENT, value);
			remove => Properties.RemoveEvent(MODELER_DRAG_STARTED_EVENT, value);
		}

		private void OnModelerDragStarted(DragStartedEventArgs args)
		{
			Properties.TriggerEvent(MODELER_DRAG_STARTED_EVENT, this, args);
		}

        public event EventHandler<EventArgs> ModelerDragEnded
        {
            add => Properties.AddEvent(MODELER_DRAG_ENDED_EVENT, value);
            remove => Properties.RemoveEvent(MODELER_DRAG_ENDED_EVENT, value);
        }

        private void OnModelerDragEnded(EventArgs args)
        {
			Properties.TriggerEvent(MODELER_DRAG_ENDED_EVENT, this, args);
		}

        public string UserAgent
        {
            get => Handler.UserAgent;
            set => Handler.UserAgent = value;
        }

        public void SetIncognito() => Handler.SetIncognito();

        public void SetProxyAuthentication(string username, SecureString password) => Handler.SetProxyAuthentication(username, password);

        /// <summary>
        /// A script run in each page the browser loads, before the page's own scripts.
        /// </summary>
        public string PageScript
        {
            get => Handler.PageScript;
            set => Handler.PageScript = value;
        }

        /// <summary>
        /// Raised before the browser follows a redirect; a handler that sets RedirectUrl sends it there instead.
        /// </summary>
        public event EventHandler<WebBrowserRedirectEventArgs> Redirect
        {
            add => Properties.AddEvent(REDIRECT_EVENT, value);
            remove => Properties.RemoveEvent(REDIRECT_EVENT, value);
        }

        private void OnRedirect(WebBrowserRedirectEventArgs args)
        {
            Properties.TriggerEvent(REDIRECT_EVENT, this, args);
        }

        public event EventHandler<EventArgs> ProxyAuthenticationFailed
        {
            add => Properties.AddEvent(PROXY_AUTHENTICATION_FAILED_EVENT, value);
            remove => Properties.RemoveEvent(PROXY_AUTHENTICATION_FAILED_EVENT, value);
        }

        private void OnProxyAuthenticationFailed(EventArgs args)
        {
            Properties.TriggerEvent(PROXY_AUTHENTICATION_FAILED_EVENT, this, args);
        }

        /// <summary>
        /// Returns the one static callback shared by every WebBrowser; the handler uses it to reach
        /// the private On methods above.
        /// </summary>
        protected override object GetCallback() => callback;
	}
}

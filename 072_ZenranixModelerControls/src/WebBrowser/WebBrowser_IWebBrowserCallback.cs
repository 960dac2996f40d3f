/*
 * Routes platform notifications into the control. A single static callback, shared by all
 * instances, marshals each call onto the UI thread inside the widget's platform context and runs
 * the matching private On method, which raises the event. All notifications except messages use
 * the blocking Invoke, so the platform waits for subscribers. OnMessage uses AsyncInvoke and
 * returns at once.
 */
using Zenranix.Modeler.Controls.DragDrop;
using System;

namespace Zenranix.Modeler.Controls.WebBrowser
{
	public partial class WebBrowser
	{
		/// <summary>
		/// It holds no fields, so one instance serves every WebBrowser; the widget comes in as an
		/// argument.
		/// </summary>
		private static readonly IWebBrowserCallback callback = new WebBrowserCallback();

		protected class WebBrowserCallback : Eto.Forms.Control.Callback, IWebBrowserCallback
		{
			public void OnProcessCrashed(WebBrowser widget, EventArgs args)
			{
				using (widget.Platform.Context)
					Eto.Forms.Application.Instance.Invoke(() => widget.OnProcessCrashed(args));
			}

			public void OnMessage(WebBrowser widget, WebBrowserMessageEventArgs args)
			{
				// AsyncInvoke returns without waiting, so the platform side is not held up while
				// OnMessage registers channels, logs or runs subscribers.
				using (widget.Platform.Context)
					Eto.Forms.Application.Instance.AsyncInvoke(() => widget.OnMessage(args));
			}

			public void OnReload(WebBrowser widget, EventArgs args)
			{
				using (widget.Platform.Context)
					Eto.Forms.Application.Instance.Invoke(() => widget.OnReload(args));
			}

			public void OnLoadError(WebBrowser widget, EventArgs args)
			{
				using (widget.Platform.Context)
					Eto.Forms.Application.Instance.Invoke(() => widget.OnLoadError(args));
			}

			public void OnModelerDragStarted(WebBrowser widget, DragStartedEventArgs args)
			{
				using (widget.Platform.Context)
					Eto.Forms.Application.Instance.Invoke(() => widget.OnModelerDragStarted(args));
			}

			public void OnModelerDragEnded(WebBrowser widget, EventArgs args)
			{
				using (widget.Platform.Context)
					Eto.Forms.Application.Instance.Invoke(() => widget.OnModelerDragEnded(args));
			}

			public void OnProxyAuthenticationFailed(WebBrowser widget, EventArgs args)
			{
				using (widget.Platform.Context)
					Eto.Forms.Application.Instance.Invoke(() => widget.OnProxyAuthenticationFailed(args));
			}

			public void OnRedirect(WebBrowser widget, WebBrowserRedirectEventArgs args)
			{
				// Waits for the handlers: the browser reads the redirect URL they set afterwards.
				using (widget.Platform.Context)
					Eto.Forms.Application.Instance.Invoke(() => widget.OnRedirect(args));
			}
		}

        /// <summary>
        /// Implemented by WebBrowserCallback above. A handler calls these with its widget to raise
        /// that control's events.
        /// </summary>
        public interface IWebBrowserCallback : ICallback
		{
			void OnProcessCrashed(WebBrowser widget, EventArgs args);
			void OnMessage(WebBrowser widget, WebBrowserMessageEventArgs args);
			void OnReload(WebBrowser widget, EventArgs args);
			void OnLoadError(WebBrowser widget, EventArgs args);
			void OnModelerDragStarted(WebBrowser widget, DragStartedEventArgs args);
			void OnModelerDragEnded(WebBrowser widget, EventArgs args);
			void OnProxyAuthenticationFailed(WebBrowser widget, EventArgs args);
			void OnRedirect(WebBrowser widget, WebBrowserRedirectEventArgs args);
        }
	}
}

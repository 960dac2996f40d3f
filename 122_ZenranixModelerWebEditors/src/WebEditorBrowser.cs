using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CefSharp;
using CefSharp.Event;
using CefSharp.Wpf;
using Zenranix.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.ExceptionHandling;
using Zenranix.Modeler.Json;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebEditors.Common;
using Zenranix.Modeler.WebEditors.Pool;
using Zenranix.Modeler.WebEditors.WebServer;

namespace Zenranix.Modeler.WebEditors
{
	/// <summary>
	/// Hosts one embedded editor page and bridges it to the modeller: messages both ways, drag
	/// data, key shortcuts and context menu suppression.
	/// </summary>
	public sealed class WebEditorBrowser : IKeyboardHandler, IContextMenuHandler, IWebEditorBrowser
	{
		private static readonly Size defaultSize = new Size(800, 600);

		private object CachedDragData { get; set; }
		private readonly WebEditorBrowserPool pool;
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly SdkWriter sdkWriter;
		private readonly ChromiumWebBrowser webBrowser;
		private readonly WebEditorMessageBus messageBus;

		/// <summary>
		/// Browser reload unconditionally clears all browser messages. Do not call this method,
		/// unless everything you care about has been saved. If any messages are missed due to
		/// this event being fired, the page may fail to load correctly.
		/// </summary>
		public event Action OnReload;

		/// <remarks>If you subscribe with a lambda this will create a memory leak. To prevent this,
		/// store the lambda expression as a field and subscribe and unsubscribe using that field.</remarks>
		public event Action<string, object[]> OnMessage;

		/// <remarks>If you subscribe with a lambda this will create a memory leak. To prevent this,
		/// store the lambda expression as a field and subscribe and unsubscribe using that field.</remarks>
		public event Action<KeyEvent> OnBrowserKeyDown;

		/// <remarks>If you subscribe with a lambda this will create a memory leak. To prevent this,
		/// store the lambda expression as a field and subscribe and unsubscribe using that field.</remarks>
		public event Action BrowserClosed;

		internal WebEditorBrowser(WebEditorBrowserPool pool, IModelerWebServer modelerWebServer, IGuiThreadExecutor guiThreadExecutor)
		{
			this.pool = pool;
			this.guiThreadExecutor = guiThreadExecutor;
			sdkWriter = new SdkWriter(Database.TypeCache);

			// The page is served by the local web server, so the server must already be started
			// and its port known before any browser is built.
			webBrowser = new ChromiumWebBrowser(null, modelerWebServer.Url + "/webEditors/index.html", defaultSize)
			{
				AllowDrop = true,
				Background = Brushes.White,
				KeyboardHandler = this,
				MenuHandler = this
			};

			// The message bus is exposed to JavaScript only when the page asks for the
			// "messageBus" object by name.
			webBrowser.JavascriptObjectRepository.ResolveObject += OnResolveObject;

			webBrowser.DragEnter += OnDragEnter;
			webBrowser.DragLeave += OnDragLeave;
			messageBus = new WebEditorMessageBus();
			messageBus.OnMessage += OnMessageReceived;
		}

		private void CacheDragData()
		{
			CachedDragData = DragDropUtil.GetLastModelerData();
			PostMessage("externalDrag", CachedDragData != null);
		}

		private void ClearDragData()
		{
			CachedDragData = null;
			PostMessage("externalDrag", false);
		}

		/// <summary>
		/// The cached value is returned before the finally block clears it, so a second call
		/// returns null until the next drag enters.
		/// </summary>
		public object GetAndClearDragData()
		{
			try
			{
				return CachedDragData;
			}
			finally
			{
				ClearDragData();
			}
		}

		private void OnDragEnter(object sender, DragEventArgs e)
		{
			// Drag data counts as modeller data either by this format or by a text payload that
			// parses as a GUID the drag helper recognises as its own.
			if (e.Data.GetDataPresent("StudioProData"))
			{
				CacheDragData();
				return;
			}

			// A non-string text payload casts to null, and TryParse then fails, which falls
			// through to clearing the drag data.
			if (Guid.TryParse((string) e.Data.GetData("UnicodeText"), out var dragGuid) && DragDropUtil.IsModelerDragDrop(dragGuid))
			{
				CacheDragData();
				return;
			}

			ClearDragData();
		}

		private void OnDragLeave(object sender, DragEventArgs e)
		{
			ClearDragData();
		}

		public UIElement GetControl()
		{
			return webBrowser;
		}

		public void SetVisible(bool visible)
		{
			pool.SetVisible(this, visible);
		}

		public void PostMessage(string message, params object[] arguments)
		{
			// Posting after Dispose throws rather than queueing, since a disposed browser will
			// never register a handler to drain the queue.
			if (webBrowser.IsDisposed)
			{
				throw new InvalidOperationException("Cannot post message to disposed browser.");
			}

			messageBus.PostMessageToBrowser(message, arguments);
		}

		private void OnMessageReceived(string message, object[] arguments)
		{
			// Errors reported by the page are handled on the calling thread and never reach
			// OnMessage subscribers.
			if (message == "error")
			{
				ExceptionHandler.HandleUnhandledException(new InvalidOperationException(new[]
				{
					"Exception reported from web editor:",
					arguments[0]?.ToString() ?? "No details specified"
				}.NewlineSeparated()));
				return;
			}

			// Subscribers always run on the GUI thread, and an exception from one is reported
			// rather than thrown back into the browser's call.
			guiThreadExecutor.ExecuteAsync(() =>
			{
				try
				{
					OnMessage?.Invoke(message, arguments);
				}
				catch (Exception e)
				{
					ExceptionHandler.HandleUnhandledException(e);
				}
			});
		}

		public void PushUnitToBrowser(IStorageUnit unit, bool onlyPublic)
		{
			PostMessage("pushUnit", sdkWriter.Write(unit, onlyPublic), onlyPublic);
		}

		public void PushUnitsToBrowser(ISet<(IStorageUnit unit, bool onlyPublic)> units)
		{
			PostMessage("pushUnits", sdkWriter.Write(units));
		}

		private void OnResolveObject(object sender, JavascriptBindingEventArgs e)
		{
			if (e.ObjectName == "messageBus")
			{
				e.ObjectRepository.Register("messageBus", messageBus, true);
			}
		}

		public void Dispose()
		{
			// The bus is reset before the browser goes away so later posts queue instead of
			// calling into a dead JavaScript callback.
			messageBus.Reset();
			webBrowser.Dispose();
			BrowserClosed?.Invoke();
		}

		public void ShowDevTools()
		{
			webBrowser.ShowDevTools();
		}

		public void ReloadBrowser()
		{
			// Resetting drops both the old page's handler and any queued messages; the reloaded
			// page must register again before messages are delivered.
			messageBus.Reset();
			webBrowser.ExecuteScriptAsync("window.location.reload(true);");
			OnReload?.Invoke();
		}

		private const int VK_R = 0x52;
		private const int VK_F12 = 0x7B;

		bool IKeyboardHandler.OnPreKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut)
		{
			return false;
		}

		bool IKeyboardHandler.OnKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey)
		{
			if (type != KeyType.RawKeyDown)
			{
				return false;
			}

			// Codes that are not defined values of the WPF Key enum are left to the browser.
			if (!Enum.IsDefined(typeof(Key), windowsKeyCode))
			{
				return false;
			}
			switch (windowsKeyCode)
			{
				case VK_R when modifiers.HasFlag(CefEventFlags.ControlDown):
					// Ctrl + R reloads the browser
					ReloadBrowser();
					return true;
				case VK_F12 when ModelerGui.Instance.IncludeExperimentalFeatures:
					// F12 opens the browser dev tools
					ShowDevTools();
					return true;
			}

			// delegate all other key events to the keyboard shortcut service
			return guiThreadExecutor.Execute(() =>
			{
				var keyEvent = new KeyEvent(windowsKeyCode, modifiers.HasFlag(CefEventFlags.ControlDown), modifiers.HasFlag(CefEventFlags.AltDown), modifiers.HasFlag(CefEventFlags.ShiftDown));
				OnBrowserKeyDown?.Invoke(keyEvent);
				return keyEvent.Handled;
			});
		}

		// We do not want the default CEF menu, so we clear it

		public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
		{
			model.Clear();
		}

		public bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
		{
			return false;
		}

		public void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
		{
		}

		public bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
		{
			return false;
		}
	}

	/// <summary>
	/// Buffers messages for the page until its JavaScript registers a callback, then delivers them
	/// in the order they were posted.
	/// </summary>
	public class WebEditorMessageBus
	{
		private readonly object messageLock = new object();
		private readonly IList<(string message, object[] arguments)> queue;

		internal event Action<string, object[]> OnMessage;

		internal WebEditorMessageBus()
		{
			queue = new List<(string, object[])>();
		}

		internal void PostMessageToBrowser(string message, object[] arguments)
		{
			lock (messageLock)
			{
				// The check and the call share the lock with registration, so a message can never
				// be queued after the queue has been drained.
				if (MessageHandler != null)
				{
					MessageHandler.ExecuteAsync(message, arguments);
				}
				else
				{
					queue.Add((message, arguments));
				}
			}
		}

		internal void Reset()
		{
			lock (messageLock)
			{
				MessageHandler = null;
				queue.Clear();
			}
		}

		[CanBeNull]
		private IJavascriptCallback MessageHandler { get; set; }

		[UsedImplicitly] // Called by JavaScript
		public void RegisterMessageHandler(IJavascriptCallback messageHandler)
		{
			lock (messageLock)
			{
				// The queue is replayed in order before it is cleared, all under the lock, so
				// messages posted concurrently wait until the replay finishes.
				MessageHandler = messageHandler ?? throw new ArgumentException(nameof(messageHandler));
				foreach (var (message, arguments) in queue)
				{
					MessageHandler.ExecuteAsync(message, arguments);
				}
				queue.Clear();
			}
		}

		[UsedImplicitly] // Called by JavaScript
		[Obsolete("This API is intended to be called from JavaScript, use PostMessageToBrowser instead.", false)]
		public void PostMessage(string message, params object[] arguments)
		{
			// Raised on whatever thread the JavaScript binding uses; WebEditorBrowser moves the
			// handling to the GUI thread.
			OnMessage?.Invoke(message, arguments);
		}
	}
}

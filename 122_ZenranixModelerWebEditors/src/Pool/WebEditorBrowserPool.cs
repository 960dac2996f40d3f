/*
 * Keeps one browser created ahead of time on the GUI thread so GetBrowser can hand it out at once,
 * then queues creation of the next one. Every created browser stays in browserPool until it
 * closes. Browsers hidden through SetVisible become candidates for disposal once the pool grows
 * past its limit. On Mac no browser is prepared and GetBrowser throws.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebEditors.WebServer;

namespace Zenranix.Modeler.WebEditors.Pool
{
	public interface IWebEditorBrowserPool
	{
		IWebEditorBrowser GetBrowser();
	}

	[Service]
	public class WebEditorBrowserPool : GuiPluginBase, IWebEditorBrowserPool
	{
		/// <summary>
		/// Only invisible browsers are trimmed, so the pool can stay above this count while every
		/// browser is visible.
		/// </summary>
		private const int MAXIMUM_POOL_SIZE = 10;

		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly IModelerWebServer modelerWebServer;
		private readonly IPlatformProvider platformProvider;

		private readonly object readyLock = new object();
		/// <summary>
		/// Browser waiting to be handed out; null while none is prepared or right after GetBrowser
		/// took it.
		/// </summary>
		private IWebEditorBrowser readyBrowser;

		private readonly List<IWebEditorBrowser> browserPool = new List<IWebEditorBrowser>();

		/// <summary>
		/// Subset of browserPool hidden via SetVisible; trimming disposes the earliest-added entry
		/// first.
		/// </summary>
		private readonly List<IWebEditorBrowser> invisibleBrowsers = new List<IWebEditorBrowser>();

		public WebEditorBrowserPool(IGuiThreadExecutor guiThreadExecutor, IModelerWebServer modelerWebServer, IPlatformProvider platformProvider)
		{
			this.guiThreadExecutor = guiThreadExecutor;
			this.modelerWebServer = modelerWebServer;
			this.platformProvider = platformProvider;
		}

		public override void Init()
		{
			if (platformProvider.IsMac)
			{
				// Browsers are only prepared on Windows
				return;
			}

			guiThreadExecutor.ExecuteAsync(PrepareNewBrowser);
		}

		internal void SetVisible(IWebEditorBrowser browser, bool visible)
		{
			if (visible)
			{
				// Remove does nothing if the browser was not listed.
				invisibleBrowsers.Remove(browser);
			}
			else
			{
				invisibleBrowsers.Add(browser);
			}
		}

		private void PrepareNewBrowser()
		{
			// Only one browser should be preparing at any time, or we might get multiple browsers when calling StartNewBrowser again too soon
			if (readyBrowser != null)
			{
				return;
			}

			lock (readyLock)
			{
				// Safety double check
				if (readyBrowser != null)
				{
					return;
				}

				// Here we actually prepare the browser
				readyBrowser = CreateBrowser();
			}
		}

		private IWebEditorBrowser CreateBrowser()
		{
			return guiThreadExecutor.Execute(() =>
			{
				var browser = new WebEditorBrowser(this, modelerWebServer, guiThreadExecutor);
				// Dispose raises BrowserClosed, so the browser leaves both lists whichever path
				// disposes it.
				browser.BrowserClosed += () => OnBrowserClosed(browser);

				browserPool.Add(browser);
				// Trimming runs later as separate GUI work; the new browser is not in
				// invisibleBrowsers, so it is never the one disposed.
				guiThreadExecutor.ExecuteAsync(EnforceMaximumPoolSize);

				return browser;
			});
		}

		private void OnBrowserClosed(IWebEditorBrowser browser)
		{
			browserPool.Remove(browser);
			invisibleBrowsers.Remove(browser);
		}

		public IWebEditorBrowser GetBrowser()
		{
			if (platformProvider.IsMac)
			{
				// This should not happen, as WebEditorBrowser should not be used with Mac
				throw new System.InvalidOperationException("WebEditorBrowser cannot work on Mac due to CEF.");
			}

			lock (readyLock)
			{
				// This method is thread-bound, so we cannot be double checking the value
				if (readyBrowser != null)
				{
					IWebEditorBrowser result = readyBrowser;
					// Cleared before queuing preparation so PrepareNewBrowser's null check lets it
					// build the replacement.
					readyBrowser = null;

					guiThreadExecutor.ExecuteAsync(PrepareNewBrowser);

					return result;
				}
			}

			// No browser is prepared, for example because the queued preparation has not run yet,
			// so one is created synchronously on the GUI thread.
			return CreateBrowser();
		}

		private void EnforceMaximumPoolSize()
		{
			// With 12 browsers and one invisible, one is disposed and the loop stops at 11 because
			// no invisible browser remains.
			while (invisibleBrowsers.Any() && browserPool.Count > MAXIMUM_POOL_SIZE)
			{
				var browserToDispose = invisibleBrowsers.First();
				browserPool.Remove(browserToDispose);
				invisibleBrowsers.Remove(browserToDispose);
				browserToDispose.Dispose();
			}
		}
	}

}

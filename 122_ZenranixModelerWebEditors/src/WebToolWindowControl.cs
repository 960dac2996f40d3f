/*
 * Base for tool windows whose content is a single WebBrowser stretched to fill the control.
 * Subclasses react to page messages by implementing OnWebEditorMessage. Outgoing messages and
 * context menus are marshalled onto the GUI thread through the executor, and a browser process
 * crash swaps in error content.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.WebBrowser;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebEditors
{
	public abstract class WebToolWindowControl : ToolWindowControl
	{
		private readonly IGuiThreadExecutor guiThreadExecutor;

		protected const string CONTEXT_MENU_REQUEST_MSG = "context-menu";
		protected readonly WebBrowser webBrowser;

		protected WebToolWindowControl(IGuiThreadExecutor guiThreadExecutor)
		{
			this.guiThreadExecutor = guiThreadExecutor;
			webBrowser = new WebBrowser { AllowReload = true, BackgroundColor = ColorScheme.DockControl.ToolWindowBackground };

			webBrowser.GotFocus += (_, e) => this.OnGotFocus(e);
			// The error content is told whether the browser allows reloading.
			webBrowser.ProcessCrashed += (_, _) => ShowErrorContent("dockable pane", webBrowser.AllowReload);
			webBrowser.Message += (_, e) => OnWebEditorMessage(e.Message, e.Data);

			this.Content =
				new StackLayout
				(
					new StackLayoutItem(webBrowser, HorizontalAlignment.Stretch, true)
				)
				;
		}

		protected void PostMessage(string message, object? data = null)
		{
			// Sending goes through the executor, so callers on any thread can post; data defaults
			// to null.
			guiThreadExecutor.Execute(() => this.webBrowser?.PostMessage(message, data));
		}

		protected void ShowContextMenu(IEnumerable<MenuItemModel> menus)
		{
			// The menu is built and shown asynchronously, so the caller does not wait for it. When
			// it closes, "context-menu-closed" is posted back to the page.
			guiThreadExecutor.ExecuteAsync(() =>
			{
				var cm = ContextMenuUtils.BuildContextMenu(menus.ToList(), null);
				cm.Closing += (_, _) => PostMessage("context-menu-closed", null);
				cm.Show();
			});
		}

		#region Web Editor Message Handling
		protected abstract void OnWebEditorMessage(string message, JsonObject data);
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			// The browser is disposed before the base control.
			webBrowser.Dispose();
			base.Dispose(disposing);
		}
		#endregion
	}
}

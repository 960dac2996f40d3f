/*
 * Shows the running web application in one shared browser tab of the main form: the desktop
 * preview opens when the runtime starts, and the tab closes when it stops. Show first checks that
 * the device's navigation profile is enabled. It then reuses or creates the browser control and
 * navigates it to the project's root URL plus the device's preview index. The control is cached
 * under a lock and cleared on dispose, so the next Show builds a new one.
 */
using System.ComponentModel.Composition;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Browsers
{
	[Export(typeof(IGuiPlugin))]
	class BrowserTabPlugin : IGuiPlugin
	{
		/// <summary>
		/// Set by the constructor; the menu click handlers reach Show through it.
		/// </summary>
		public static BrowserTabPlugin Instance { get; private set; }

		private BrowserControl _browserControl;

		private ModelerGui modelerGui;

		private BrowserTabPlugin()
		{
			Instance = this;
		}

		public void Init(ModelerGui _modelerGui)
		{
			this.modelerGui = _modelerGui;
			_modelerGui.Runner.RuntimeStarted += () => this.Show(DeviceType.Desktop);
			_modelerGui.Runner.RuntimeStopped += this.CloseTab;
		}

		private void CloseTab()
		{
			this.modelerGui.MainForm.CloseTab(_browserControl);
		}

		public void Show(DeviceType deviceType)
		{
			if (!CheckEnabled(this.modelerGui.Project, deviceType))
				return;

			var browserControl = GetBrowserControl();
			this.modelerGui.MainForm.ShowTab(browserControl);

			var url = GetAppUrl(this.modelerGui.Project, deviceType);
			browserControl.Navigate(url);
		}

		static bool CheckEnabled(IProject project, DeviceType deviceType)
		{
			var navigation = project.GetNavigation();
			var profile = navigation.GetProfile(deviceType);
			if (!profile.Enabled)
			{
				// For a disabled profile the user may jump to the navigation editor, but Show
				// still returns without opening a tab.
				var message = string.Format("The device type '{0}' is not enabled in this project. You can open 'Navigation' to enable it.", deviceType.GetCaption().LowerCaseFirst());
				if (Dialogs.AskInfo(message, new[] { "Open Navigation", "Cancel" }, "Open Navigation") == "Open Navigation")
				{
					navigation.Edit();
				}

				return false;
			}

			return true;
		}

		private BrowserControl GetBrowserControl()
		{
			lock (this)
			{
				if (_browserControl == null)
				{
					_browserControl = new BrowserControl(this.modelerGui.MainForm, false);
					// Clearing the cached field on dispose keeps a closed tab from being shown
					// again.
					_browserControl.Disposed += BrowserControlOnDisposed;
				}
				return _browserControl;
			}
		}

		private void BrowserControlOnDisposed(object sender, System.EventArgs eventArgs)
		{
			lock (this)
				_browserControl = null;
		}

		private static string GetAppUrl(IProject project, DeviceType deviceType)
		{
			// Adding the trailing slash first makes the preview index a new path segment instead
			// of being glued onto the last one.
			var url = StringUtil.EnsureEndsWith(project.Settings.ActiveConfiguration.ApplicationRootUrl, "/");
			url += deviceType.GetPreviewIndex();
			return url;
		}
	}
}

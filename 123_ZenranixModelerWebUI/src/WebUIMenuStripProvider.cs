/*
 * Adds desktop, tablet and phone preview entries to the Run menu. Each entry passes its click to
 * the shared browser tab plugin with the matching device type. Update enables the entries
 * together, only while a project is loaded and the runtime is running.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Zenranix.Modeler.WebUI.Browsers;
using Zenranix.Modeler.WebUI.Navigation;

namespace Zenranix.Modeler.WebUI
{
	[Export(typeof(IMenuStripProvider))]
	class WebUIMenuStripProvider : IMenuStripProvider
	{
		private ToolStripMenuItem mnuShowDesktopClient;
		private ToolStripMenuItem mnuShowTabletClient;
		private ToolStripMenuItem mnuShowPhoneClient;

		public void InitOnStrip(System.Windows.Forms.MenuStrip menuStrip)
		{
			// Searches only the top-level menu items for the Run menu. The new entries are then
			// added after a separator at the end of its drop-down list.
			var runMenu = (ToolStripMenuItem) menuStrip.Items.Find("runToolStripMenuItem", false)[0];

			this.mnuShowDesktopClient = CreateMenuItem("Show &desktop client", DeviceType.Desktop, Keys.F9);
			this.mnuShowTabletClient = CreateMenuItem("Show &tablet client", DeviceType.Tablet, Keys.Control | Keys.Shift | Keys.F9);
			this.mnuShowPhoneClient = CreateMenuItem("Show &phone client", DeviceType.Phone, Keys.Control | Keys.F9);

			var menuItems = runMenu.DropDownItems;
			menuItems.Add(new ToolStripSeparator());
			menuItems.Add(this.mnuShowDesktopClient);
			menuItems.Add(this.mnuShowTabletClient);
			menuItems.Add(this.mnuShowPhoneClient);
		}

		private static ToolStripMenuItem CreateMenuItem(string text, DeviceType deviceType, Keys shortcutKeys)
		{
			var menuItem = new ToolStripMenuItem();
			menuItem.Text = text;
			menuItem.ShortcutKeys = shortcutKeys;
			// The lambda captures deviceType, so each item opens its own profile. It needs
			// BrowserTabPlugin.Instance to be set by the time of the click.
			menuItem.Click += (sender, args) => BrowserTabPlugin.Instance.Show(deviceType);
			return menuItem;
		}

		public void Update()
		{
			// The previews need both a loaded project and a running runtime, since the URL comes
			// from the project's active configuration.
			var project = ModelerGui.Instance.Project != null;
			var running = ModelerGui.Instance.Runner.Running;
			this.mnuShowDesktopClient.Enabled =
				this.mnuShowTabletClient.Enabled =
				this.mnuShowPhoneClient.Enabled = project && running;
		}

		public float Weight
		{
			get { return 1f; }
		}
	}
}

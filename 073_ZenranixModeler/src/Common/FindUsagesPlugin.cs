/*
 * Adds a Find Usages item (Ctrl+Alt+F) to the Edit menu and keeps it enabled only while the active
 * control's selection resolves to an IIdentifiable document object. The plugin follows whichever
 * selection provider is active and re-checks on each of its selection changes. A click hands the
 * resolved object to the usage finder.
 */
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Plugins.Gui;

namespace Zenranix.Modeler.Common
{
	[Service]
	internal class FindUsagesPlugin : GuiPluginBase
	{
		public const Keys SHORTCUT_KEY = Keys.F | Keys.Control | Keys.Alt;
		
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly IUsageFinder usageFinder;

		private ToolStripMenuItem mnuFindUsages = new ToolStripMenuItem();
		private ISelectedObjectProvider activeProvider;

		public FindUsagesPlugin(IGuiThreadExecutor guiThreadExecutor, IUsageFinder usageFinder)
		{
			this.guiThreadExecutor = guiThreadExecutor;
			this.usageFinder = usageFinder;
		}
		
		public override void Init() { }

		public override void InitUI(MenuStrip menuStrip)
		{
			base.InitUI(menuStrip);
			
			mnuFindUsages = new ToolStripMenuItem("Find Usages", null, (s, e) => FindUsages())
			{
				ShortcutKeys = SHORTCUT_KEY,
				Enabled = false,
			};

			// First throws if no top-level menu has the text "&Edit".
			var menu = menuStrip.Items.OfType<ToolStripMenuItem>().First(m => m.Text == "&Edit");
			// IndexOfKey yields -1 when mnuFindAdvanced is absent, so the item then lands at index
			// 0.
			var index = menu.DropDownItems.IndexOfKey("mnuFindAdvanced") + 1;
			menu.DropDownItems.Insert(index, mnuFindUsages);
		}

		public override void OnActiveControlChanged(ISelectedObjectProvider control)
		{
			var oldProvider = activeProvider;
			var newProvider = control;

			// Detach from the previous provider so its selection changes stop driving this item.
			if(oldProvider != null)
				oldProvider.SelectedObjectChanged -= UpdateUI;

			if(newProvider != null)
				newProvider.SelectedObjectChanged += UpdateUI;

			activeProvider = newProvider;
			
			UpdateUI();
		}

		private void UpdateUI()
		{
			// Runs on the GUI thread; with no provider the selection is null and the item is
			// disabled.
			guiThreadExecutor.Execute(() => mnuFindUsages.Enabled = GetDocumentObject(activeProvider?.SelectedObject) is IIdentifiable);
		}

		private void FindUsages()
		{
			var i = (IIdentifiable)GetDocumentObject(activeProvider.SelectedObject);
			usageFinder.FindUsages(i);
		}

		private static IDocumentObject GetDocumentObject(object selection)
		{
			// A view is unwrapped to its element; otherwise the selection is used if it is itself
			// a document object, else null.
			return (selection as IDocumentObjectView)?.UntypedElement ?? selection as IDocumentObject;
		}
	}
}

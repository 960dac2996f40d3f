/*
 * Provides the view for menu documents as a service: tree icons for the Eto and WinForms paths, no
 * modal editor, and availability tied to an injected cross-platform flag. CreateTabbedEditor
 * resolves the drag-drop helper and the conflict status bar factory from the service locator, then
 * wraps a new MenuEditor in a HostedTabbedEditor.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.TabbedEditors;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Menus
{
	[Service]
	class MenuViewProvider : DocumentViewProviderBase<MenuDocument>
	{
		public override global::Eto.Drawing.Image EtoIcon
		{
			get { return EtoIcons.NavigationTree; }
		}

		public override Image Icon
		{
			get { return Icons.NavigationTree; }
		}

		public override bool HasModalEditor
		{
			get { return false; }
		}

		private readonly ICrossPlatformYesNo crossPlatformYesNo;

		public override bool IsEnabled
		{
			// The flag is read on each access rather than stored, so the provider is enabled only
			// while IsCrossPlatform reports true.
			get { return crossPlatformYesNo.IsCrossPlatform; }
		}

		public MenuViewProvider(ICrossPlatformYesNo crossPlatformYesNo)
		{
			this.crossPlatformYesNo = crossPlatformYesNo;
		}

		protected override ITabbedEditor CreateTabbedEditor(MenuDocument menuDocument)
		{
			var dragDropHelper = Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<IDragDropHelper>();
			HostedTabbedEditor tabbedEditor = new HostedTabbedEditor(Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<IConflictStatusBarFactory>(), new MenuEditor(menuDocument, dragDropHelper));
			return tabbedEditor;
		}
	}
}

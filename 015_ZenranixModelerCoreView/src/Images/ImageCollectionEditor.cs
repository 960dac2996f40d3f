/*
 * Tabbed editor for one image collection. The constructor passes the collection and the shared
 * services to UIFrameworkTabbedEditor, builds an ImageCollectionControl from the services its grid
 * actions use, and hands that control to Init.
 */
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Images
{
	internal class ImageCollectionEditor : UIFrameworkTabbedEditor
	{
		public ImageCollectionEditor(MxImageCollection imageCollection, IUpdaterFactory updaterFactory, IFileSystem fileSystem, IDialogs dialogs, IProjectManager projectManager, IStorageUI storageUI, IToolWindowManager toolWindowManager,
			IClipboard clipboard, IModelerSettingsManager modelerSettingsManager, IUIFrameworkControlFactory uiFrameworkControlFactory, IUsageFinder usageFinder, IConflictStatusBarFactory conflictStatusBarFactory) : base(imageCollection, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager, uiFrameworkControlFactory, conflictStatusBarFactory)
		{
			// The file system, updater factory, dialogs and usage finder go only to the control;
			// the base class never receives them.
			ImageCollectionControl control = new ImageCollectionControl(fileSystem, updaterFactory, dialogs, usageFinder, imageCollection);

			this.Init(control);
		}
	}
}

/*
 * Provides the editor tab for an image collection. It passes the shared services to the base
 * tabbed editor, builds an ImageCollectionControl from the services the image grid needs, and
 * hands it to Init.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Core.View.Clipboard;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.NotificationBar;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using Zenranix.Modeler.Core.View.Common;

namespace Zenranix.Modeler.Core.View.Images
{
	internal class ImageCollectionEditor : UIFrameworkTabbedEditor
	{
		public ImageCollectionEditor(MxImageCollection imageCollection, IUpdaterFactory updaterFactory, IFileSystem fileSystem, IDialogs dialogs
			, IProjectManager projectManager, IStorageUI storageUI, IToolWindowManager toolWindowManager, IClipboard clipboard
			, IModelerSettingsManager modelerSettingsManager, IUIFrameworkControlFactory uiFrameworkControlFactory
			, IUsageFinder usageFinder, IEnumerable<INotificationBarFactory> notificationBarFactories
			, IRenamer renamer, INameEditor nameEditor, IUsagesProvider usagesProvider, IMxImageCache mxImageCache) 
			: base(imageCollection, projectManager, storageUI, toolWindowManager, clipboard, dialogs, modelerSettingsManager
				, uiFrameworkControlFactory, notificationBarFactories)
		{
			// The control is built from the same collection and dialogs given to the base editor,
			// so the grid acts on the document this tab shows.
			var control = new ImageCollectionControl(fileSystem, updaterFactory, dialogs, usageFinder, renamer, nameEditor, usagesProvider, mxImageCache, imageCollection);
			Init(control);
		}

		/// <summary>
		/// Returning false turns off scrolling of the editor container around the image grid.
		/// </summary>
		protected override bool AllowEditorContainerScrolling => false;
	}
}

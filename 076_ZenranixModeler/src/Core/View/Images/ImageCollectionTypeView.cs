/*
 * Registers image collections as a named document type in the page resources category and opens
 * them only in a tabbed editor. The constructor receives every service the editor needs and keeps
 * them in fields, so each CreateTabbedEditor call builds a new ImageCollectionEditor from the same
 * shared services. The name editor goes both to the base class and to every editor created here.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Images
{
	[Service]
	class ImageCollectionTypeView : NamedDocumentTypeView<MxImageCollection>, IDocumentViewProvider
	{
		/// <summary>
		/// These services are not used by this class itself; they are kept only to pass on to each
		/// new editor.
		/// </summary>
		private readonly IFileSystem fileSystem;
		private readonly IUpdaterFactory updaterFactory;
		private readonly IDialogs dialogs;
		private readonly IProjectManager projectManager;
		private readonly IStorageUI storageUI;
		private readonly IToolWindowManager toolWindowManager;
		private readonly Clipboard.IClipboard clipboard;
		private readonly Main.IModelerSettingsManager modelerSettingsManager;
		private readonly UIFramework.IUIFrameworkControlFactory uiFrameworkControlFactory;
		private readonly IUsageFinder usageFinder;
		private readonly IEnumerable<NotificationBar.INotificationBarFactory> notificationBarFactories;
		private readonly Common.INameEditor nameEditor;
		private readonly IRenamer renamer;
		private readonly IUsagesProvider usagesProvider;
		private readonly IMxImageCache mxImageCache;

		public ImageCollectionTypeView(IFileSystem fileSystem,
		                               IUpdaterFactory updaterFactory,
		                               IDialogs dialogs,
		                               IProjectManager projectManager,
		                               IStorageUI storageUI,
		                               IToolWindowManager toolWindowManager,
		                               Clipboard.IClipboard clipboard,
		                               Main.IModelerSettingsManager modelerSettingsManager,
		                               UIFramework.IUIFrameworkControlFactory uiFrameworkControlFactory,
		                               IUsageFinder usageFinder,
		                               IEnumerable<NotificationBar.INotificationBarFactory> notificationBarFactories,
		                               Common.INameEditor nameEditor,
		                               IRenamer renamer,
		                               IUsagesProvider usagesProvider,
		                               IMxImageCache mxImageCache) : base(nameEditor)
		{
			this.fileSystem = fileSystem;
			this.updaterFactory = updaterFactory;
			this.dialogs = dialogs;
			this.projectManager = projectManager;
			this.storageUI = storageUI;
			this.toolWindowManager = toolWindowManager;
			this.clipboard = clipboard;
			this.modelerSettingsManager = modelerSettingsManager;
			this.uiFrameworkControlFactory = uiFrameworkControlFactory;
			this.usageFinder = usageFinder;
			this.notificationBarFactories = notificationBarFactories;
			this.nameEditor = nameEditor;
			this.renamer = renamer;
			this.usagesProvider = usagesProvider;
			this.mxImageCache = mxImageCache;
		}
		
		
		/// <summary>
		/// The view provider's document type is the Type from the named document base class.
		/// </summary>
		Type Editors.IDocumentViewProvider.DocumentType => Type;

		/// <summary>
		/// With this false, ShowModalEditor throws NotSupportedException if it is called anyway.
		/// </summary>
		public bool HasModalEditor => false;

		public override INamedDocumentCategory Category
		{
			get { return Categories.PageResourcesCategory; }
		}

		public bool ShowModalEditor(IDocumentBase document, FocusInfo focusInfo)
		{
			throw new NotSupportedException();
		}

		public Editors.ITabbedEditor CreateTabbedEditor(IDocumentBase document)
		{
			// The cast requires an MxImageCollection; any other document fails here with
			// InvalidCastException. Arguments follow the editor's constructor order, which puts
			// renamer before nameEditor, unlike this class's constructor.
			return new ImageCollectionEditor((MxImageCollection) document,
			                                 updaterFactory,
			                                 fileSystem,
			                                 dialogs,
			                                 projectManager,
			                                 storageUI,
			                                 toolWindowManager,
			                                 clipboard,
			                                 modelerSettingsManager,
			                                 uiFrameworkControlFactory,
			                                 usageFinder,
			                                 notificationBarFactories,
			                                 renamer,
			                                 nameEditor,
			                                 usagesProvider,
			                                 mxImageCache);
		}
	}
}

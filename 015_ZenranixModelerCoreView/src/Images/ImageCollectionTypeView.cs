/*
 * Describes the image collection document type: its category under page resources, its icons, and
 * how an editor for it is opened. The constructor's services are held only so they can be passed
 * on to each ImageCollectionEditor that CreateTabbedEditor builds. The type has no modal editor:
 * HasModalEditor is false and CreateModalEditor throws NotSupportedException.
 */
using System;
using System.Drawing;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Images
{
	[Service]
	internal class ImageCollectionTypeView : NamedDocumentTypeView<MxImageCollection>, IDocumentViewProvider
	{
		private readonly IFileSystem fileSystem;

		private readonly IUpdaterFactory updaterFactory;

		private readonly IDialogs dialogs;

		private readonly IProjectManager projectManager;

		private readonly IStorageUI storageUI;

		private readonly IToolWindowManager toolWindowManager;

		private readonly IClipboard clipboard;

		private readonly IModelerSettingsManager modelerSettingsManager;

		private readonly IUIFrameworkControlFactory uiFrameworkControlFactory;

		private readonly IUsageFinder usageFinder;

		private readonly IConflictStatusBarFactory conflictStatusBarFactory;

		/// <summary>
		/// Explicit interface member that reports the document type known to the base class.
		/// </summary>
		Type IDocumentViewProvider.DocumentType => base.Type;

		public bool HasModalEditor => false;

		public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;

		public override Eto.Drawing.Image EtoIcon => EtoIcons.ImageCollection;

		public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.ImageCollection;

		/// <summary>
		/// Always true; nothing in this type disables it.
		/// </summary>
		public bool IsEnabled => true;

		public ImageCollectionTypeView(IFileSystem fileSystem, IUpdaterFactory updaterFactory, IDialogs dialogs, IProjectManager projectManager, 

			IStorageUI storageUI, IToolWindowManager toolWindowManager, IClipboard clipboard, 
			IModelerSettingsManager modelerSettingsManager, IUIFrameworkControlFactory uiFrameworkControlFactory, 
			IUsageFinder usageFinder, IConflictStatusBarFactory conflictStatusBarFactory)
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
			this.conflictStatusBarFactory = conflictStatusBarFactory;
		}

		public ModalEditorControl CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew = false)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Does nothing after an editor opens, whether or not the document is new.
		/// </summary>
		public void AfterEditorOpened(IDocument document, bool isNew)
		{
		}

		public ITabbedEditor CreateTabbedEditor(IDocument document)
		{
			// The document is cast through object to MxImageCollection, so any other document type
			// throws InvalidCastException here. Each call builds a new editor that shares the held
			// services.
			return new ImageCollectionEditor((MxImageCollection)(object)document, this.updaterFactory, this.fileSystem, this.dialogs, this.projectManager, this.storageUI, this.toolWindowManager, this.clipboard, this.modelerSettingsManager, this.uiFrameworkControlFactory, this.usageFinder, this.conflictStatusBarFactory);
		}
	}
}

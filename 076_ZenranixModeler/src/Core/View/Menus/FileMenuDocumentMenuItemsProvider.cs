/*
 * Supplies the File menu's document commands: new module, new document, save, save all, close and
 * close all. The six item view models are built once in the constructor and returned in a fixed
 * order by GetMenuItems. The provider follows the active tabbed editor and listens to that
 * editor's undo manager for modified changes. On each change it recomputes which items are enabled
 * from the editor and document managers. Save All refreshes the items itself because only the
 * active editor's document is watched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using IKeysPressedProvider = Zenranix.Modeler.Controls.IKeysPressedProvider;

namespace Zenranix.Modeler.Core.View.Menus
{
	[Service]
	internal class FileMenuDocumentMenuItemsProvider : IMenuItemsProvider
	{
		private readonly IProjectManager projectManager;
		private readonly IExplorerOperations explorerOperations;
		private readonly IDocumentManager documentManager;
		private readonly ITabbedEditorManager tabbedEditorManager;
		private readonly IProjectExplorerManager projectExplorerManager;
		private readonly IDialogManager dialogManager;
		private readonly IUsagesProvider usagesProvider;
		private readonly INewDocumentFormFactory newDocumentFormFactory;
		/// <summary>
		/// The editor whose undo manager UpdateItems is currently attached to; it is needed to
		/// detach that handler on the next change.
		/// </summary>
		private ITabbedEditor activeEditor;

		private readonly Keys commonModifier;

		public FileMenuDocumentMenuItemsProvider(
			IProjectManager projectManager,
			IExplorerOperations explorerOperations,
			IDocumentManager documentManager,
			ITabbedEditorManager tabbedEditorManager,
			IProjectExplorerManager projectExplorerManager,
			IDialogs dialogs,
			IDialogManager dialogManager,
			IUsagesProvider usagesProvider,
			IKeysPressedProvider keysPressedProvider,
			INewDocumentFormFactory newDocumentFormFactory)
		{
			this.projectManager = projectManager;
			this.explorerOperations = explorerOperations;
			this.documentManager = documentManager;
			this.tabbedEditorManager = tabbedEditorManager;
			this.projectExplorerManager = projectExplorerManager;
			this.dialogManager = dialogManager;
			this.usagesProvider = usagesProvider;
			this.newDocumentFormFactory = newDocumentFormFactory;

			commonModifier = keysPressedProvider.CommonModifier;

			// Items are created before the event subscription, so the handlers never see null
			// fields. Their enabled state is first computed only when the active editor changes or
			// Save All runs.
			CreateMenuItems();

			tabbedEditorManager.ActiveEditorChanged += OnActiveEditorChanged;
		}

		private IMenuItemViewModel newModuleMenuItem;
		private IMenuItemViewModel newDocumentMenuItem;
		private IMenuItemViewModel saveDocumentMenuItem;
		private IMenuItemViewModel saveAllDocumentsMenuItem;
		private IMenuItemViewModel closeDocumentMenuItem;
		private IMenuItemViewModel closeAllDocumentsMenuItem;

		/// <summary>
		/// The same six instances are returned on every call, so any state set on them, such as
		/// IsEnabled, is shared with every menu built from them.
		/// </summary>
		public IEnumerable<IMenuItemViewModel> GetMenuItems()
		{
			yield return newModuleMenuItem;
			yield return newDocumentMenuItem;
			yield return saveDocumentMenuItem;
			yield return saveAllDocumentsMenuItem;
			yield return closeDocumentMenuItem;
			yield return closeAllDocumentsMenuItem;
		}

		private void CreateMenuItems()
		{
			// These two items take the project manager, unlike the save and close items built
			// through CreateMenuItem. The numbers 1, 2 and 7 to 10 are their positions in the File
			// menu.
			newModuleMenuItem = new ProjectEnabledMenuItemViewModel(
				projectManager,
				TopLevelMenu.File,
				1,
				Localizations.I18n(StringUtil.Ellipsify("New &Module")),
				AddModule,
				commonModifier | Keys.M);

			newDocumentMenuItem = new ProjectEnabledMenuItemViewModel(
				projectManager,
				TopLevelMenu.File,
				2,
				Localizations.I18n(StringUtil.Ellipsify("&New Document")),
				AddDocument,
				commonModifier | Keys.N);

			saveDocumentMenuItem = CreateMenuItem(7, Localizations.I18n("&Save"), documentManager.SaveActiveDocument, commonModifier | Keys.S);

			saveAllDocumentsMenuItem = CreateMenuItem(8, Localizations.I18n("Save &All"), SaveAll, commonModifier | Keys.Shift | Keys.S);

			// The lambdas discard whatever TryClose returns, which lets the calls fit the Action
			// parameter.
			closeDocumentMenuItem = CreateMenuItem(9, Localizations.I18n("&Close"), () => tabbedEditorManager.TryCloseActiveEditor(),
				shortcutKey: commonModifier | Keys.W);

			closeAllDocumentsMenuItem = CreateMenuItem(10, Localizations.I18n("Close A&ll"), () => tabbedEditorManager.TryCloseAllEditors(),
				shortcutKey: commonModifier | Keys.Shift | Keys.W);
		}

		private void AddModule()
		{
			// Without an open project there is nothing to add a module to, so the command silently
			// does nothing.
			var project = projectManager.Project;
			if (project == null)
			{
				return;
			}
			// The suggested name starts from "Module" and must differ from the names of existing
			// modules, excluding app-store modules.
			var uniqueName = usagesProvider.GetUniqueName(
				   project,
				   "Module",
				   project.GetModules(appStoreModuleFilter: AppStoreModuleFilter.ExcludeAppStoreModules).Select(m => m.Name),
				   name => new ModuleIdentifier(name));

			var newModuleName = explorerOperations.EditName("Add module", uniqueName, false, validateNameFunc: project.ValidateModuleName);
			if (newModuleName.Successful)
			{
				var module = explorerOperations.AddModule(project, newModuleName.Value);
				// The new module's domain model opens only after the module has been added.
				module.DomainModel.Edit();
			}
		}

		private void AddDocument()
		{
			// The dialog is seeded with the deepest editable container in the current explorer
			// selection, and the user may pick a different one.
			var deepestEditableContainerForSelection = projectExplorerManager.GetDeepestEditableContainerForSelection();
			using var newAddDocumentForm = newDocumentFormFactory.Create(projectManager.Project, deepestEditableContainerForSelection);
			// The using declaration disposes the form on every exit path, including the early
			// returns after Cancel or when no document is produced.
			if (newAddDocumentForm.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
			var document = newAddDocumentForm.SelectedDocumentTypeView.CreateDocument(newAddDocumentForm.SelectedContainer, null);
			if (!document.HasValue) return;
			explorerOperations.AddDocument(newAddDocumentForm.SelectedContainer, document.Value);
		}

		private static MenuItemViewModel CreateMenuItem(
			int position,
			LocalizableString text,
			Action action,
			Keys shortcutKey = Keys.None,
			bool separatorAfter = false)
		{
			return new MenuItemViewModel(TopLevelMenu.File, position, text, action, shortcutKey: shortcutKey, separatorAfter: separatorAfter);
		}

		/// <summary>
		/// Saving can clear the modified flag on documents other than the active one, and those
		/// raise no event here, so both save items are recomputed by hand.
		/// </summary>
		private void SaveAll()
		{
			documentManager.SaveAllDocuments();
			UpdateItems();
		}

		/// <summary>
		/// Detaching the old editor stops its document from toggling the items after it loses
		/// focus. Either editor may be null, for example on opening the first tab or closing the
		/// last. The event names only the new editor, so the old one is the one kept here.
		/// </summary>
		private void OnActiveEditorChanged(ITabbedEditor newEditor)
		{
			var oldEditor = activeEditor;
			activeEditor = newEditor;
			if (oldEditor != null)
			{
				oldEditor.Document.UndoManager.IsModifiedChanged -= UpdateItems;
			}

			if (newEditor != null)
			{
				newEditor.Document.UndoManager.IsModifiedChanged += UpdateItems;
			}

			// The refresh also runs when newEditor is null, so closing the last tab disables
			// Close, Close All and Save.
			UpdateItems();
		}

		private void UpdateItems()
		{
			// Close and Close All share one flag, while Save looks only at the active document and
			// Save All at any open document.
			var isDocumentOpen = tabbedEditorManager.IsAnyEditorOpen();

			closeDocumentMenuItem.IsEnabled = isDocumentOpen;
			closeAllDocumentsMenuItem.IsEnabled = isDocumentOpen;

			saveDocumentMenuItem.IsEnabled = documentManager.IsActiveDocumentModified();
			saveAllDocumentsMenuItem.IsEnabled = documentManager.IsAnyDocumentModified();
		}
	}
}

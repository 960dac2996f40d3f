/*
 * Supplies a single File-menu item that saves the active editor's content as a PNG image. The item
 * is enabled only when the active editor can create an image, either by implementing ICreateImage
 * itself or by supplying an image creator through IImageCreatorProvider. The same two cases,
 * checked in the same order, decide what a click exports. The enabled state is re-evaluated when
 * the active editor changes and whenever the active document's modified flag changes.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Menus
{
    [ServiceAttribute]
    internal class ExportAsImageMenuItemProvider : IMenuItemsProvider
    {
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IDialogs dialogs;
        /// <summary>
        /// Assigned by CreateMenuItems from the constructor, before any event can reach
        /// UpdateItems.
        /// </summary>
        private IMenuItemViewModel exportAsImageMenuItem = null!;
        /// <summary>
        /// Starts null, so the first editor change has nothing to unsubscribe.
        /// </summary>
        private ITabbedEditor activeEditor;

        public ExportAsImageMenuItemProvider(ITabbedEditorManager tabbedEditorManager, IDialogs dialogs)
        {
            this.tabbedEditorManager = tabbedEditorManager;
            this.dialogs = dialogs;
            CreateMenuItems();
            // Subscribed after the item exists, because OnActiveEditorChanged writes its
            // IsEnabled.
            tabbedEditorManager.ActiveEditorChanged += OnActiveEditorChanged;
        }

        private void CreateMenuItems()
        {
            // File menu position 13, no shortcut, separator after. The lambda resolves the active
            // editor at click time.
            exportAsImageMenuItem = CreateMenuItem(13, Localizations.I18n("Export as Ima&ge…"), () => ExportAsImage(tabbedEditorManager.ActiveEditor), Keys.None, true);
        }

        /// <summary>
        /// Items built here start disabled until UpdateItems sets their state.
        /// </summary>
        private static MenuItemViewModel CreateMenuItem(int position, LocalizableString text, Action action, Keys shortcutKey = Keys.None, bool separatorAfter = false)
        {
            return new MenuItemViewModel(
                TopLevelMenu.File,
                position,
                text,
                action,
                false,
                shortcutKey,
                false,
                separatorAfter);
        }

        /// <summary>
        /// An editor that matches neither case, including null, makes the click do nothing.
        /// </summary>
        private void ExportAsImage(ITabbedEditor editor)
        {
            switch (editor)
            {
                case ICreateImage createImageEditor:
                    ExportAsImage(createImageEditor, editor.Document);
                    break;
                case IImageCreatorProvider provider when provider.TryGetImageCreator(out var imageCreator):
                    ExportAsImage(imageCreator, editor.Document);
                    break;
            }
        }

        /// <summary>
        /// The file is named after the document, or its module for a document without a name (as a domain model).
        /// </summary>
        private void ExportAsImage(ICreateImage createImageEditor, IDocument document)
        {
            var fileName = dialogs.SaveFile(
                Localizations.I18n("Export to image"),
                $"{Localizations.I18n("Image file")} (*.png)|*.png",
                document is INamedDocument namedDocument ? namedDocument.Name : document.GetModule().Name);
            // Null means the dialog was closed without choosing a file, so nothing is created.
            if (fileName == null)
            {
                return;
            }

            // The image is disposed once saved, whether or not Save throws.
            using (var image = createImageEditor.CreateImage())
            {
                image.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
            }
        }

        /// <summary>
        /// Moves the IsModifiedChanged subscription to the new editor's document, so that only the
        /// active document triggers re-evaluation. The event names only the new editor, so the old
        /// one is the one kept here.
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

            // Refreshes even when newEditor is null, so the item is disabled when no editor is
            // active.
            UpdateItems();
        }

        private void UpdateItems()
        {
            exportAsImageMenuItem.IsEnabled = IsExportAsImageMenuItemEnabled(tabbedEditorManager.ActiveEditor);
        }

        public IEnumerable<IMenuItemViewModel> GetMenuItems()
        {
            yield return exportAsImageMenuItem;
        }

        /// <summary>
        /// Mirrors the dispatch in ExportAsImage. TryGetImageCreator is called here as well, and
        /// its creator is discarded, only to test whether an image can be made.
        /// </summary>
        private static bool IsExportAsImageMenuItemEnabled(ITabbedEditor editor)
        {
            switch (editor)
            {
                case ICreateImage _:
                    return true;
                case IImageCreatorProvider provider when provider.TryGetImageCreator(out _):
                    return true;
                default:
                    return false;
            }
        }
    }
}

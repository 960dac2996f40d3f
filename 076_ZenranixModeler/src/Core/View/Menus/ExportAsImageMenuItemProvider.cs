using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Menus
{
    /// <summary>
    /// Adds "Export as Image" to the File menu at position 13, with a separator after it. It is
    /// enabled only when the active editor can produce an image, either directly or through a
    /// provider.
    /// </summary>
    [ServiceAttribute]
    internal class ExportAsImageMenuItemProvider : IMenuItemsProvider
    {
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IDialogs dialogs;
        private IMenuItemViewModel exportAsImageMenuItem = null!;

        public ExportAsImageMenuItemProvider(ITabbedEditorManager tabbedEditorManager, IDialogs dialogs)
        {
            this.tabbedEditorManager = tabbedEditorManager;
            this.dialogs = dialogs;
            CreateMenuItems();
            tabbedEditorManager.ActiveEditorChanged += OnActiveEditorChanged;
        }

        private void CreateMenuItems()
        {
            // The action reads ActiveEditor when clicked, not when the item is created.
            exportAsImageMenuItem = CreateMenuItem(13, Localizations.I18n("Export as Ima&ge…"), () => ExportAsImage(tabbedEditorManager.ActiveEditor), Keys.None, true);
        }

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
        /// ICreateImage is checked first. An editor that matches neither case leaves the click
        /// without any effect.
        /// </summary>
        private void ExportAsImage(ITabbedEditor editor)
        {
            switch (editor)
            {
                case ICreateImage createImageEditor:
                    ExportAsImage(createImageEditor);
                    break;
                case IImageCreatorProvider provider when provider.TryGetImageCreator(out var imageCreator):
                    ExportAsImage(imageCreator);
                    break;
            }
        }

        private void ExportAsImage(ICreateImage createImageEditor)
        {
            var fileName = dialogs.SaveFile(
                Localizations.I18n("Export to image"),
                $"{Localizations.I18n("Image file")} (*.png)|*.png",
                createImageEditor.GetInitialFileName());
            // A null file name means the save dialog was cancelled.
            if (fileName == null)
            {
                return;
            }

            // The image arrives through a callback. Only a Bitmap result is saved as PNG, and any
            // other image type is ignored.
            createImageEditor.CreateImage(image =>
            {
                if (image is Bitmap bitmap)
                {
                    bitmap.Save(fileName, ImageFormat.Png);
                }
            });
        }

        /// <summary>
        /// Moves the IsModifiedChanged subscription to the new editor's document, so that only the
        /// active document triggers re-evaluation.
        /// </summary>
        private void OnActiveEditorChanged(ITabbedEditor? newEditor, ITabbedEditor? oldEditor)
        {
            if (oldEditor != null)
            {
                oldEditor.Document.UndoManager.IsModifiedChanged -= UpdateItems;
            }

            if (newEditor != null)
            {
                newEditor.Document.UndoManager.IsModifiedChanged += UpdateItems;
            }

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
        /// This must match the dispatch in ExportAsImage. Otherwise the item could be enabled while
        /// a click does nothing.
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

/*
 * Builds Cut, Copy and Delete menu items for an editor's selection. Each item has its shortcut and
 * calls HandleEditAction for its action.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Editors
{
    public static class TabbedEditorExtensions
    {
        public static IReadOnlyCollection<MenuItemModel> GetMultiSelectActions(this ITabbedEditor tabbedEditor)
        {
            // The enabled flag comes from CanHandleEditAction once, when the items are built.
            // HandleEditAction checks again when the item is chosen.
            var cutAction = new ActionMenuItemModel(Localizations.NotI18n("Cut"), null, null, Eto.Forms.Keys.Control | Eto.Forms.Keys.X, tabbedEditor.CanHandleEditAction(EditAction.Cut)) { Action = () => tabbedEditor.HandleEditAction(EditAction.Cut) }; 
            var copyAction = new ActionMenuItemModel(Localizations.NotI18n("Copy"), null, null, Eto.Forms.Keys.Control | Eto.Forms.Keys.C, tabbedEditor.CanHandleEditAction(EditAction.Copy)) { Action = () => tabbedEditor.HandleEditAction(EditAction.Copy) }; 
            var deleteAction = new ActionMenuItemModel(Localizations.NotI18n("Delete"), null, null, Eto.Forms.Keys.Delete, tabbedEditor.CanHandleEditAction(EditAction.Delete)) { Action = () => tabbedEditor.HandleEditAction(EditAction.Delete) };

            return new[] { cutAction, copyAction, deleteAction };
        }
    }
}

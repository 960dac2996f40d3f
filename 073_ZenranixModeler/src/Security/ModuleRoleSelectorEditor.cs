/*
 * Opens a modal role-selection dialog for the object behind a property-grid row. When the dialog
 * is accepted with a selection, that selection is applied as one undoable "Allowed Roles" change.
 * The incoming value is returned unchanged, because the edit goes straight to the document object.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Security
{
    /// <summary>
    /// A UITypeEditor for property grids that allows for the selection of module roles
    /// </summary>
    public class ModuleRoleSelectorEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var securedObj = UITypeEditorUtil.ExtractDocumentObject<IModuleRoleSelectorDocument>(context);
            var module = securedObj.GetModule();

            IEnumerable<ModuleRoleIdentifier> selection = null;
            // The callback captures the chosen identifiers into selection. If it never runs,
            // selection stays null and nothing is applied, even when the dialog returns true.
            var selector = new Core.View.Security.ModuleRoleSelectorFormSpec(module, securedObj.AllowedRoleIds, roleIds => selection = roleIds, module.IsEditable);
            if (selector.ShowEtoDialog() && selection != null)
                UndoManager.PropDo(securedObj, "Allowed Roles", () => securedObj.SetAllowedRoles(selection));

            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        } 
    }
}

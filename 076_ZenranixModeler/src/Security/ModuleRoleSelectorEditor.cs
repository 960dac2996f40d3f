/*
 * Opens a dialog, from a property grid, to choose the allowed roles of a role-selector document,
 * and applies the choice as one undoable change. The document is found from the properties object.
 * The form spec's callback applies the roles through the undo manager, and the property's value is
 * read again after the dialog call returns.
 */
using Zenranix.Modeler.Core.View.Documents;
using Zenranix.Modeler.Core.View.Security;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Security
{
    public class ModuleRoleSelectorEditor: IPropertyEditor
    {
        private const string ACTION_DESCRIPTION = "Allowed roles";
        
        public object EditValue(IPropertyContext propertyContext)
        {
            var roleSelectorDocument = ExtractDocumentObjectFromPropertiesObject<IModuleRoleSelectorDocument>(propertyContext.PropertiesObject);
            // Returns null without showing a dialog when no role-selector document can be found.
            if(roleSelectorDocument == null)
                return null;
            var spec = new ModuleRoleSelectorFormSpec(roleSelectorDocument.GetModule(), roleSelectorDocument.AllowedRoleIds, roleIds=>
            {
                UndoManager.PropDo(roleSelectorDocument, ACTION_DESCRIPTION, () => roleSelectorDocument.SetAllowedRoles(roleIds));
            });
            DIContainer.ServiceLocator.ObsoleteResolve<IDialogManager>().ShowEtoDialogInTransaction(spec, roleSelectorDocument, (LocalizableString)ACTION_DESCRIPTION);
            return propertyContext.PropertyInfo.GetValue();
        }

        /// <summary>
        /// Tries a direct cast first, then the wrapped document object, then the form spec's
        /// UndoManagerProvider; the explicit casts throw if those objects are of another type, and
        /// null is returned when none of the three forms match.
        /// </summary>
        private static TDocumentObject ExtractDocumentObjectFromPropertiesObject<TDocumentObject>(IPropertiesObject propertiesObject) where TDocumentObject: class =>
            (propertiesObject as TDocumentObject) ??
            (propertiesObject is IDocumentObjectProperties properties ? (TDocumentObject) properties.GetDocumentObject() :
             propertiesObject is PropertiesObjectFromFormSpec propertiesFromFormSpec ? (TDocumentObject) propertiesFromFormSpec.UndoManagerProvider : null);
     }
}

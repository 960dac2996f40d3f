/*
 * Builds property collections by wrapping a control spec in a form spec, the form spec in a
 * PropertiesObjectFromFormSpec, and that in a PropertyCollection, which collects its properties
 * immediately.
 */
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.UIFramework.Test;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.UIFramework.Properties
{
    public static class PropertyCollectionFactory
    {
        /// <summary>
        /// Resolved once, when the class is first initialized, and shared by every collection
        /// created here.
        /// </summary>
        private static readonly IDialogs dialogs = DIContainer.ServiceLocator.ObsoleteResolve<IDialogs>();

        public static IPropertyCollection FromControlSpec(IUIFrameworkControlSpec controlSpec, IUndoManagerProvider element)
        {
            IFormSpec fs = new FormSpecFromControlSpec(controlSpec, "");
            return FromFormSpec(fs, element);
        }

        public static IPropertyCollection FromFormSpec(IFormSpec formSpec, IUndoManagerProvider element)
        {
            return FromPropertiesObject(new PropertiesObjectFromFormSpec(formSpec, element, dialogs));
        }

        public static IPropertyCollection FromPropertiesObject(IPropertiesObject propertiesObject) => new PropertyCollection(propertiesObject);
    }
}

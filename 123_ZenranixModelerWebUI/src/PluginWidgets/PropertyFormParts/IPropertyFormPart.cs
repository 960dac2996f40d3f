/*
 * Adds a form part's controls to a UI group under a caption. The part is typed by its PropertyType
 * and PropertyValue subclasses.
 */
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyFormParts
{
    interface IPropertyFormPart<T, V> where T : PropertyType where V : PropertyValue
    {
        void CollectControls(IGroup group, string caption, T type, V value);
    }
}

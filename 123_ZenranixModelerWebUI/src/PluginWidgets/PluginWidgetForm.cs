/*
 * Builds the property form for a plugin widget by turning each of its property values into
 * controls. Values are matched to the widget type's definitions by key. Composite values are
 * unpacked recursively into the same group. Every other type is handed to a form part class that
 * the property type registry names, and that class is created and called through reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypeRegistry;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.PluginWidgets
{
    public class PluginWidgetForm : WidgetForm<PluginWidget, PluginWidgetView> {
        private readonly IPropertyTypeRegistry propertyTypeRegistry;
        public PluginWidgetForm(PluginWidgetView pluginWidgetView) : base(pluginWidgetView)
        {
            // The registry is resolved once per form through the service locator.
            propertyTypeRegistry = ServiceLocator.Resolve<IPropertyTypeRegistry> ();
        }
        protected override void CollectGeneralControls(IGroup grp)
        {
            ShowProperties(Element.Properties, Element.Type.PropertyDefinitions, grp);
        }

        /// <summary>
        /// A property whose key has no definition in the given dictionary is skipped, so it gets no
        /// controls.
        /// </summary>
        void  ShowProperties(IEnumerable<PluginWidgetProperty> properties, IDictionary<string, PropertyDefinition> definitions, IGroup grp)
        {
            properties
                .Where(property => definitions.ContainsKey(property.Key))
                .ForEach(property => ShowProperty(grp, property, definitions[property.Key]));
        }

        void ShowProperty(IGroup grp, PluginWidgetProperty property, PropertyDefinition definition) {
            // A composite definition's nested definitions are paired with the composite value's
            // nested properties, and their controls go into the same group, so nesting is
            // flattened on the form. The cast expects a CompositeValue and throws
            // InvalidCastException for any other value.
            if(definition.Type is CompositeType compositeProperty) {
                var compositeValue = (CompositeValue) property.Value;
                ShowProperties(compositeValue.Properties, compositeProperty.Properties, grp);
            }else{
                // Call the specific version of CollectControls()
                var partType = propertyTypeRegistry.GetFormPart(definition.Type);
                // Invoke(null) on the first constructor works only for a parameterless one.
                // CollectControls is found by name, so the part needs a single public method of
                // that name that takes the group, key, property type and value in that order.
                var part = partType.GetConstructors().First().Invoke(null);
                var collectControls = partType.GetMethod("CollectControls");
                collectControls.Invoke(part, new object[] { grp,property.Key, definition.Type, property.Value});
            }
        }
    }
}

using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types;
using Zenranix.Modeler.WebUI.Util.WidgetPropertyConverter;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets
{
    /// <summary>
    /// Places pluggable widgets: a new widget gets its own copy of the type and an object with a
    /// property and default value for each property type.
    /// </summary>
    public static class WidgetInstantiator
    {
        public static CustomWidget InstantiateWidget(IWidgetContainer container, CustomWidgetType widgetType)
        {
            var widget = new CustomWidget(container);
            widget.Type = Replicator.MakeCopy(widgetType, widget);
            widget.Object = InstantiateObject(widget, widget.Type.ObjectType);
            return widget;
        }

        /// <summary>
        /// A new object of the given type (a type in the widget's copy), with a property per
        /// property type.
        /// </summary>
        public static WidgetObject InstantiateObject(IDocumentObject container, WidgetObjectType objectType)
        {
            var widgetObject = new WidgetObject(container, objectType);
            foreach (var propertyType in objectType.PropertyTypes)
                widgetObject.AddProperty(InstantiateProperty(widgetObject, propertyType));
            return widgetObject;
        }

        private static WidgetProperty InstantiateProperty(WidgetObject container, WidgetPropertyType propertyType)
        {
            var property = new WidgetProperty(container, propertyType);
            property.Value = new WidgetValue(property, propertyType.ValueType);
            return property;
        }

        /// <summary>
        /// Replaces the widget's copy of its type by a copy of the declared type and rebuilds its
        /// object: properties that remain (same key, same kind of value) keep their values, new
        /// ones get their defaults.
        /// </summary>
        /// <summary>
        /// As UpdateWidget, after the converters registered for the widget and the declared type
        /// have moved the values whose form changed between the two versions; the copies are
        /// made by copier.
        /// </summary>
        public static void UpdateWidget(CustomWidget widget, CustomWidgetType declaredWidgetType, ICopier copier, IWidgetPropertyConverterRegistry converterRegistry)
        {
            foreach (var converter in converterRegistry.GetConvertersFor(widget, declaredWidgetType).ToList())
                converter.Convert(widget, declaredWidgetType);
            UpdateWidget(widget, declaredWidgetType, copier);
        }

        public static void UpdateWidget(CustomWidget widget, CustomWidgetType declaredWidgetType)
        {
            UpdateWidget(widget, declaredWidgetType, null);
        }

        private static void UpdateWidget(CustomWidget widget, CustomWidgetType declaredWidgetType, ICopier copier)
        {
            var oldObject = widget.Object;
            var oldTypes = oldObject?.Properties.ToDictionary(p => p.ID, p => p.Type) ?? new System.Collections.Generic.Dictionary<System.Guid, WidgetPropertyType>();
            widget.Type = copier != null ? copier.MakeCopy(declaredWidgetType, widget) : Replicator.MakeCopy(declaredWidgetType, widget);
            var newObject = InstantiateObject(widget, widget.Type.ObjectType);
            if (oldObject != null)
            {
                foreach (var newProperty in newObject.Properties.ToList())
                {
                    var oldProperty = oldObject.Properties.FirstOrDefault(p => oldTypes[p.ID]?.Key == newProperty.Type.Key);
                    var oldType = oldProperty == null ? null : oldTypes[oldProperty.ID];
                    if (oldProperty?.Value == null || oldType?.ValueType == null || !oldType.ValueType.ValueTypeEquals(newProperty.Type.ValueType))
                        continue;
                    var keptValue = copier != null ? copier.MakeCopy(oldProperty.Value, newProperty) : Replicator.MakeCopy(oldProperty.Value, newProperty);
                    keptValue.TypePointer = newProperty.Type.ValueType.ID;
                    newProperty.Value = keptValue;
                }
            }
            widget.Object = newObject;
        }
    }
}

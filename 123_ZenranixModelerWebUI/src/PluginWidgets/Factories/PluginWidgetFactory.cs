/*
 * Builds a core FormGroup plugin widget around an existing input plugin widget. It sets properties
 * for the caption, the label target, the width, horizontal layout, and the validation error state
 * linked to the input.
 */
using System;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.PluginWidgets.Factories
{
    public static class PluginWidgetFactory
    {
        public static PluginWidget CreateFormGroup(IWidgetContainer container, Guid id, Text caption, int width, bool isHorizontal, PluginWidget inputPluginWidget, string inputId)
        {
            // The input widget becomes the group's only child.
            var newPluginWidget = new PluginWidget(container, "com.zenranix.widget.core.FormGroup", "", false)
            {
                ID = id,
                Widgets = {inputPluginWidget}
            };

            var captionProperty = new PluginWidgetProperty(newPluginWidget) { Key = "caption" };
            // With a null caption, the caption property is still added but has no value.
            if (caption != null)
            {
                var captionTemplate = new ClientTemplate(captionProperty).WithTemplate(caption);
                captionProperty.Value = new DynamicTextValue(captionProperty) { Value = captionTemplate };
            }
            newPluginWidget.Properties.Add(captionProperty);
            var labelForProperty = new PluginWidgetProperty(newPluginWidget) { Key = "labelFor" };
            // labelFor is filled with inputId only when there is a caption to act as the label.
            if (caption != null)
            {
                labelForProperty.Value = new StringValue(labelForProperty) { Value = inputId };
            }
            newPluginWidget.Properties.Add(labelForProperty);
            var widthProperty = new PluginWidgetProperty(newPluginWidget) { Key = "width" };
            // The width is stored as a numeric property value.
            widthProperty.Value = new NumericValue(widthProperty, new NumericType()) { Value = width };
            newPluginWidget.Properties.Add(widthProperty);
            var horizontalProperty = new PluginWidgetProperty(newPluginWidget) { Key = "isHorizontal" };
            horizontalProperty.Value = new BooleanValue(horizontalProperty) { Value = isHorizontal };
            newPluginWidget.Properties.Add(horizontalProperty);
            var hasErrorProperty = new PluginWidgetProperty(newPluginWidget) { Key = "hasError" };
            // hasError follows validation of the input widget through its ID and Name, so both
            // should be set before this call.
            hasErrorProperty.Value = new ValidationEventValue(hasErrorProperty, inputPluginWidget.ID) { SourceWidget = inputPluginWidget.Name };
            newPluginWidget.Properties.Add(hasErrorProperty);

            return newPluginWidget;
        }
    }
}

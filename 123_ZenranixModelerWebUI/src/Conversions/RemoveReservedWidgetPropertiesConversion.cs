/*
 * One-time conversion that visits every custom widget on each form and deletes properties whose
 * key is in WidgetTypeValidator.ReservedPropertyKeys. It walks nested widget objects recursively.
 * A reserved integer "tabindex" property on the widget's own top-level object first has its value
 * copied into the widget's TabIndex.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types;

namespace Zenranix.Modeler.WebUI.Conversions
{
    internal class RemoveReservedWidgetPropertiesConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "RemoveReservedWidgetProperties"; }
        }

        public override void Convert(IProject project)
        {
            var forms = project.GetDocuments<FormBase>(false, true);
            foreach (var form in forms)
            {
                var widgets = form.GetAllStorageObjects<CustomWidget>();
                foreach (var widget in widgets)
                {
                    RemoveReservedProperties(widget.Object);
                }
            }
        }

        private static void RemoveReservedProperties(WidgetObject widgetObject)
        {
            // The properties are copied to a list first, so removing entries from widgetObject
            // inside the loop does not alter the sequence being iterated.
            var properties = widgetObject.Properties.ToList();
            foreach (var property in properties)
            {
                if (WidgetTypeValidator.ReservedPropertyKeys.Contains(property.Type.Key))
                {
                    var widget = property.GetContainingWidget();
                    // Only a property whose container's container is the widget itself counts, so
                    // a "tabindex" nested inside a sub-object is removed without touching
                    // TabIndex.
                    if (property.Container.Container == widget && property.Type.Key == "tabindex" &&
                        property.Type.ValueType.Type == WidgetValueTypeEnum.Integer)
                    {
                        // A value such as "12" sets TabIndex to 12. A value such as "abc" throws
                        // inside int.Parse, the exception is swallowed, TabIndex keeps its value
                        // and the property is still removed.
                        try
                        {
                            widget.TabIndex = int.Parse(property.Value.PrimitiveValue);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    widgetObject.RemoveProperty(property);
                }
                else if (property.Type.ValueType.Type == WidgetValueTypeEnum.Object)
                {
                    foreach (var subObj in property.Value.Objects)
                    {
                        RemoveReservedProperties(subObj);
                    }
                }
            }
        }
    }
}

/*
 * Returns the property converters matching a custom widget and its declared widget type.
 */
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.Util.WidgetPropertyConverter
{
    public interface IWidgetPropertyConverterRegistry
    {
        IEnumerable<IWidgetPropertyConverter> GetConvertersFor(CustomWidget widget, CustomWidgetType declaredWidgetType);
    }
}

/*
 * Converts a custom widget's properties against its declared type; CanConvert tests applicability,
 * and Widgets lists ConvertibleWidgets values.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.Util.WidgetPropertyConverter
{
    [RegisterAll]
    public interface IWidgetPropertyConverter
    {
        bool CanConvert(CustomWidget widget, CustomWidgetType declaredWidgetType);
        void Convert(CustomWidget widget, CustomWidgetType declaredWidgetType);
        ConvertibleWidgets[] Widgets { get; }
    }
}

/*
 * Returns, for a widget, every registered property converter whose CanConvert accepts it. The
 * filter is deferred, so CanConvert runs each time the result is enumerated, and several
 * converters may match.
 */
namespace Zenranix.Modeler.WebUI.Util.WidgetPropertyConverter;

using Forms.Widgets.CustomWidgets;
using Utility;

[Service]
public class WidgetPropertyConverterRegistry : IWidgetPropertyConverterRegistry
{
    private readonly IEnumerable<IWidgetPropertyConverter> converters;

    public WidgetPropertyConverterRegistry(IEnumerable<IWidgetPropertyConverter> converters)
        => this.converters = converters;

    public IEnumerable<IWidgetPropertyConverter> GetConvertersFor(CustomWidget widget, CustomWidgetType declaredWidgetType)
        => converters.Where(c => c.CanConvert(widget, declaredWidgetType));
}

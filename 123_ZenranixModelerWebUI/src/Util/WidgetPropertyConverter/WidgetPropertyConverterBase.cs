/*
 * Gives property converters a shared eligibility test: a subclass lists widget ids with minimum
 * versions, and a widget qualifies when its id matches one of them and its declared type's numeric
 * version is at least that minimum.
 */
namespace Zenranix.Modeler.WebUI.Util.WidgetPropertyConverter;

using Forms.Widgets.CustomWidgets;
using Utility.Versioning;

public abstract class WidgetPropertyConverterBase : IWidgetPropertyConverter
{
    public virtual bool CanConvert(CustomWidget widget, CustomWidgetType declaredWidgetType)
        => Widgets.Any(w => w.WidgetId == widget.Type.WidgetId
                            && VersionUtil.GetNumericVersion(w.MinimumVersion) <=
                            VersionUtil.GetNumericVersion(declaredWidgetType.Version));

    public abstract void Convert(CustomWidget widget, CustomWidgetType declaredWidgetType);

    public abstract ConvertibleWidgets[] Widgets { get; }
}

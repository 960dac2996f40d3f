/*
 * Fills the filter widgets in a datagrid's or gallery's filtersPlaceholder with the attributes
 * listed in its filterList. Convert first upgrades each outdated filter widget to its current
 * package type. It then walks every property of every filterList object, maps the type its
 * attribute path resolves to onto a filter widget id, and links each placeholder filter with that
 * id to the path. Dropdown filters take the path directly in attr; other filters get a newly
 * instantiated attributes object that holds it.
 */
namespace Zenranix.Modeler.WebUI.Util.WidgetPropertyConverter;

using DomainModels.Paths;
using Forms.Widgets.CustomWidgets;
using Projects;
using Utility;
using WebUI.Util.WidgetConverter;
using WidgetGeneration;
using WidgetPackages;

/// <summary>
/// Converts the filters to match the filter widgets. The filter widgets were updated to reflect
/// the attribute state. Therefore populate the filters with the widgets attribute state.
/// </summary>
[Service]
public class FilterPropertyConverter : WidgetPropertyConverterBase
{
    private readonly IWidgetUpdater widgetUpdater;
    private readonly IWidgetPackageManager widgetPackageManager;

    public FilterPropertyConverter(IWidgetUpdater widgetUpdater, IWidgetPackageManager widgetPackageManager)

    {
        this.widgetUpdater = widgetUpdater;
        this.widgetPackageManager = widgetPackageManager;
    }

    public override ConvertibleWidgets[] Widgets =>
    [
        new("com.zenranix.widget.web.datagrid.Datagrid", "3.0.0"),
        new("com.zenranix.widget.web.gallery.Gallery", "1.14.0")
    ];

    /// <summary>
    /// Besides the id and version check, a missing or empty filterList rules the widget out,
    /// because comparing a null count with zero yields false.
    /// </summary>
    public override bool CanConvert(CustomWidget widget, CustomWidgetType declaredWidgetType)
        => base.CanConvert(widget, declaredWidgetType)
           && widget.Object.ResolveProperty("filterList")?.Value?.Objects.Count > 0;

    public override void Convert(CustomWidget widget, CustomWidgetType declaredWidgetType)
    {
        var filterWidgets = widget.Object.ResolveProperty("filtersPlaceholder")
            ?.Value.Widgets.OfType<CustomWidget>()
            .Where(w => FilterWidgetTypes.AllFilterWidgetTypes.Contains(w.Type.WidgetId))
            .ToArray();
        if (filterWidgets == null || filterWidgets.Length == 0)
        {
            return;
        }

        // The upgrade runs before any values are written, so the assignments below go into the
        // upgraded widgets.
        UpdateFilterWidgets(filterWidgets);

        widget.Object.ResolveProperty("filterList")?.Value
            ?.Objects.SelectMany(attributeObject => attributeObject.Properties)
            .ForEach(property =>
            {
                // A null attribute path, or one that does not resolve, passes a null type to the
                // mapping.
                var widgetType = FilterWidgetTypes.GetWidgetType(property.Value.AttributePath?.Resolve(widget)?.Type);

                // Every placeholder filter with the mapped id is updated, so when two filterList
                // properties map to the same id, the later one is written last.
                filterWidgets.Where(w => w.Type.WidgetId == widgetType).ForEach(filterWidget =>
                {
                    if (widgetType == "com.zenranix.widget.web.datagriddropdownfilter.DatagridDropdownFilter")
                    {
                        UpdateDropDownFilter(filterWidget, property.Value.AttributePath);
                    }
                    else
                    {
                        UpdateFilterWidgetAttributes(filterWidget, property.Value.AttributePath);
                    }
                });
            });
    }

    private void UpdateFilterWidgets(IEnumerable<CustomWidget> filterWidgets)
        => filterWidgets.ForEach(w =>
        {
            var currentType = widgetPackageManager.FindWidgetType(w.Type.WidgetId);
            if (!w.IsWidgetUpToDate(currentType))
            {
                widgetUpdater.UpdateWidget(w, currentType);
            }
        });

    private static void UpdateDropDownFilter(CustomWidget filterWidget, AttributePath attributePath)
    {
        filterWidget.SetWidgetValue("attr", attributePath);
        filterWidget.SetWidgetValue("attrChoice", "linked");
    }

    private static void UpdateFilterWidgetAttributes(CustomWidget filterWidget, AttributePath attributePath)
    {
        var attributes = filterWidget.Object.ResolveProperty("attributes")?.Value;
        if (attributes == null)
        {
            return;
        }

        // A new object of the attributes property's object type is built and written back,
        // carrying only this path.
        var attribute = WidgetInstantiator.InstantiateObject(attributes, attributes.Type.ObjectType);
        var property = attribute.ResolveProperty("attribute")?.Value;
        if (property != null)
        {
            property.AttributePath = attributePath;
        }

        filterWidget.SetWidgetValue("attributes", attribute);
        filterWidget.SetWidgetValue("attrChoice", "linked");
    }
}

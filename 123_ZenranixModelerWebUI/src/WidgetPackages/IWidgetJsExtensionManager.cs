/*
 * Works with JavaScript extensions of custom widget types: registers a type, computes or looks up
 * a widget object's property view, checks a widget into a problems list, clears hidden properties,
 * and gives preview properties, visible properties and a custom caption. Lookups return Option, so
 * callers handle an empty result.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.WidgetPackages
{
    public interface IWidgetJsExtensionManager
    {
        void Register(CustomWidgetType type);

        CustomWidgetPropertiesView ComputeProperties(WidgetObject widgetObject);
        Option<CustomWidgetPropertiesView> GetProperties(WidgetObject widgetObject);
        void Check(CustomWidget customWidget, IProblems problems);

        void ClearHiddenProperties(WidgetObject element);
        Option<PreviewDefinition> GetPreviewProperties(CustomWidget customWidget, bool isDarkMode, int[] version);
        Option<CustomWidgetPropertyVisibility> GetAllVisibleProperties(CustomWidget widget);
        Option<string> GetCustomCaption(CustomWidget widgetObject);
    }
}

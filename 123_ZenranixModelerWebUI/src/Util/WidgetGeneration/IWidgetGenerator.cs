/*
 * Generates content for custom widgets: IsGeneratorForType tells whether a widget is handled, and
 * GenerateForEntity or GenerateForAttribute receives the previous entity or attribute path.
 */
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.Util.WidgetGeneration
{
    [RegisterAll]
    public interface IWidgetGenerator
    {
        bool IsGeneratorForType(CustomWidget widget);
        /// <summary>
        /// headless defaults to false and editPageId to null when omitted.
        /// </summary>
        void GenerateForEntity(WidgetValue widgetValue, EntityIdentifier oldValue, bool headless = false, PageIdentifier editPageId = null);
        void GenerateForAttribute(WidgetValue widgetValue, AttributePath oldValue);
    }
}

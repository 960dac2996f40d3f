/*
 * Builds a CustomWidget for a form document from a widget type and string definition, and sets a
 * widget's properties from a definition for a language code.
 */
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.Util.PluggableWidgets
{
    public interface ICustomWidgetFactory
    {
        CustomWidget FromJsonDefinition(IFormBase formDocument, CustomWidgetType widgetType, string definition);
        void SetProperties(string definition, CustomWidget widget, WidgetObject widgetObject, string languageCode, bool shouldAddFilter = false);
    }
}

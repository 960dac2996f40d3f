/*
 * Lets callers map any widget to a string id, so generated output can refer to widgets by id
 * rather than by object.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Constraints;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets;

namespace Zenranix.Modeler.WebUI.React
{
    public interface IWidgetContext
    {
        string ResolveId(IWidget element);
    }
}

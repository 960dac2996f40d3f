/*
 * Converts a ListView into a string, using an IWidgetContext to turn the widgets it refers to into
 * ids during the export.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Constraints;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets;

namespace Zenranix.Modeler.WebUI.React
{
    public interface IWidgetExporter
    {
        /// <summary>
        /// Uses the Try convention: the bool tells whether export succeeded, and since C# forces
        /// result to be assigned on every return path, even when false, callers should read it only
        /// after a true return.
        /// </summary>
        bool TryExport(ListView listView, IWidgetContext widgetContext, out string result);
    }
}

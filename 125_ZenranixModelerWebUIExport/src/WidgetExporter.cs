/*
 * Decides whether a list view can be exported as a small JSON description of a microflow-backed
 * list, and produces that JSON when it can. TryExport first runs the eligibility checks and only
 * then serializes the widget. The widget key comes from the widget context, and the microflow and
 * entity identifiers are written as strings.
 */
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.DivContainers;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;
using Zenranix.Modeler.WebUI.Forms.Widgets.Labels;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Forms.Widgets.VerticalFlows;
using Zenranix.Modeler.WebUI.React;
using Newtonsoft.Json;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;


namespace Zenranix.Modeler.WebUI.Export
{
    [Service]
    internal class WidgetExporter : IWidgetExporter
    {
        /// <summary>
        /// Requires no templates, no editing, a do-nothing click action, and a microflow data
        /// source whose microflow takes no parameters.
        /// </summary>
        static bool CanBeExported(ListView listView)
        {
            if(!listView.Templates.Any() && !listView.Editable && listView.ClickAction is DoNothingClientAction
                && listView.DataSource is MicroflowSource && CanBeExported(((MicroflowSource) listView.DataSource).MicroflowSettings))
            {
                // Every storage widget after the first must be a vertical flow, label, table or
                // div container. A single widget of any other kind rejects the whole list view.
                return listView.GetAllStorageObjects<IWidget>().Skip(1).All(w => w is VerticalFlow || w is Label || w is Table || w is DivContainer);
            }
            return false;
        }

        /// <summary>
        /// Resolves the microflow that the settings refer to. A microflow with one or more
        /// parameters rejects export.
        /// </summary>
        static bool CanBeExported(MicroflowSettings microflowSettings)
        {
            // Check input parameters
            var microflow = microflowSettings.MicroflowId.ApplyResolve<IMicroflow>(microflowSettings);

            if (microflow.GetParameters().Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The cast to MicroflowSource relies on CanBeExported having already confirmed the data
        /// source type, so this method must not be called without that check.
        /// </summary>
        static string Export(ListView listView, IWidgetContext widgetContext)
        {
            var exportObject = new
                {
                    widgetKey = widgetContext.ResolveId(listView),
                    properties = new
                        {
                            type = "microflow",
                            microflow = ((MicroflowSource) listView.DataSource).MicroflowSettings.MicroflowId.ToString(),
                        },
                    entity = listView.EntityId.ToString()
                };

            return JsonConvert.SerializeObject(exportObject);
        }

        /// <summary>
        /// When the list view fails the checks, it returns false with an empty string. Callers
        /// should test the return value rather than the result.
        /// </summary>
        public bool TryExport(ListView listView, IWidgetContext widgetContext, out string result)
        {
            var canBeExported = CanBeExported(listView);

            if (!canBeExported)
            {
                result = "";
                return false;
            }

            result = Export(listView, widgetContext);
            return true;
        }
    }
}

/*
 * Extension methods that link a flow parameter mapping to a page variable. Use stores the
 * variable's storage id and whether its source is all pages; IsUsing tests both.
 */
using Zenranix.Modeler.WebUI.Forms.Actions;

namespace Zenranix.Modeler.WebUI.Forms.MicroflowSettingss
{
    public static class FlowParameterMappingUtil
    {
        public static bool IsUsing(this IFlowParameterMapping flowParameterMapping, PageVariable pageVariable)
        {
            // UseAllPages decides which side must hold: a mapping for all pages matches only
            // AllPages variables, any other mapping matches only variables from another source.
            var source = flowParameterMapping.UseAllPages
                ? pageVariable.Source == PageVariableSource.AllPages
                : pageVariable.Source != PageVariableSource.AllPages;

            return flowParameterMapping.WidgetId == pageVariable.StorageId && source;
        }

        public static void Use(this IFlowParameterMapping flowParameterMapping, PageVariable pageVariable)
        {
            flowParameterMapping.WidgetId = pageVariable.StorageId;
            flowParameterMapping.UseAllPages = pageVariable.Source == PageVariableSource.AllPages;
        }
    }
}

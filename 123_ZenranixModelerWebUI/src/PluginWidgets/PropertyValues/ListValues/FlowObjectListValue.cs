/*
 * Base for object-list property values fed by a page flow call; it exports the call's argument map
 * and then the list properties of the entity the called flow returns, both into the same parameter
 * writer.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.Values;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.ListValues
{
    abstract class FlowObjectListValue<TFlow, TMapping> : ObjectListValue
        where TFlow : class, IMicroflowBase
        where TMapping : class, IFlowParameterMapping
    {
        private readonly IPageFlowCall<TFlow, TMapping> flowCall;

        protected FlowObjectListValue(IDocumentObject container, IPageFlowCall<TFlow, TMapping> flowCall,
            int refreshTime, IDocumentObject dataSource, bool fetchOnlyWithAllParams)
            : base(container, refreshTime, dataSource, fetchOnlyWithAllParams)
        {
            this.flowCall = flowCall;
        }

        protected void WriteCommonFlowProperties(IJsObjectWriter paramWriter, Forms.Exporter.IExportContext context)
        {
            var msWriter = paramWriter.JsonProperty("argMap");
            // The start and end calls bracket the resolution output so each parameter mapping is
            // written inside the argMap object.
            msWriter.WriteStartObject();
            ParameterResolutionUtil.WriteParameterResolution(flowCall, msWriter, context);
            msWriter.WriteEndObject();

            // The callee is resolved against this value, and its return type's entity id decides
            // which object list properties are written.
            TFlow actionFlow = flowCall.CalleeId.Resolve(this);
            WriteObjectListProperties(actionFlow.ReturnType.EntityId, context, paramWriter);
        }
    }
}

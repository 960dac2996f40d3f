/*
 * Base for plugin widget list values whose objects come from a called flow; subclasses call
 * WriteCommonFlowProperties to export the flow's argument map and the list properties.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.ListValues
{
    internal abstract class FlowObjectListValue : ObjectListValue
    {
        private readonly IFlowCall flowCall;
        private readonly FlowSettingsConfig config;

        protected FlowObjectListValue(
            IDocumentObject container, 
            IFlowCall flowCall, 
            FlowSettingsConfig config, 
            int defaultAmount, 
            int refreshTime
        ) : base(container, defaultAmount, refreshTime)
        {
            this.flowCall = flowCall;
            this.config = config;
        }

        /// <summary>
        /// Opens and closes the argMap object here, so ParameterResolutionUtil writes only its
        /// members from the flow call and settings config. It then resolves the called flow and
        /// writes the list properties for the entity of its return type.
        /// </summary>
        protected void WriteCommonFlowProperties(IJsObjectWriter paramWriter, IExportContext context)
        {
            var argMapProp = paramWriter.JsonProperty("argMap");
            argMapProp.WriteStartObject();
            ParameterResolutionUtil.WriteParameterResolution(flowCall, config, argMapProp, context);
            argMapProp.WriteEndObject();
            var flow = flowCall.FlowId.Resolve<IMicroflowBase>(this);
            WriteObjectListProperties(flow.ReturnType.EntityId, paramWriter);
        }
    }
}

/*
 * Contract for a document object that calls a flow by identifier and is limited to an allowed
 * document type; parameter mappings are added one per parameter ID and removed one at a time.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    public interface IFlowCall : IDocumentObject
    {
        IIdentifier<IMicroflowBase> FlowId { get; }

        IEnumerable<IFlowParameterMapping> FlowParameterMappings { get; }

        IDocumentType AllowedFlowType { get; }

        IFlowParameterMapping AddMapping(IIdentifier parameterId);

        void RemoveMapping(IFlowParameterMapping parameterMapping);
    }
}

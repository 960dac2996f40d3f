/*
 * Finishes the mapping wizard by adding documents to the wizard's module. It adds a new XSD schema
 * or imported web service when the wizard holds one, then always adds the import mapping, and then
 * generates a domain model from that mapping. When requested and allowed, it also builds a
 * microflow named after the mapping. That microflow runs one action, an XML import for XSD sources
 * or a web service call for WSDL sources, stores the mapped result in "output" and returns it. The
 * generator relies on Init leaving a start event, an end event and at least one flow, and it
 * replaces that flow with two flows routed through the new action.
 */
namespace Zenranix.Modeler.Integration.MappingWizard
{
    using System.Linq;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Images;
    using Zenranix.Modeler.MicroFlows;
    using Zenranix.Modeler.MicroFlows.Actions;
    using Zenranix.Modeler.MicroFlows.Expressions;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Integration.MicroflowActions;

    public class MappingWizardDocumentGenerator
    {
        private readonly DomainModelMappingWizard wizard;
        private readonly bool generateMicroflow;
        private readonly ImageIdentifier imageId;

        public MappingWizardDocumentGenerator(DomainModelMappingWizard wizard, bool generateMicroflow, ImageIdentifier imageId)
        {
            this.wizard = wizard;
            this.generateMicroflow = generateMicroflow;
            this.imageId = imageId;
        }

        public void GenerateDocuments()
        {
            IModule module = this.wizard.Module;

            NewXsd newXSD = this.wizard.NewXsd;
            SelectNewWsdlOperation newWSDL = this.wizard.SelectNewWsdlOperation;

            if (newXSD != null)
            {
                module.AddDocument(newXSD.Schema);
            }

            if (newWSDL != null)
            {
                module.AddDocument(newWSDL.ImportedWebService);
            }

            module.AddDocument(this.wizard.ImportMapping);

            //generate domain model
            this.wizard.ImportMapping.GenerateDomainModel(this.imageId);
            
            //generate microflow
            if (this.generateMicroflow && this.wizard.CanGenerateMicroflow)
            {
                // Built only after GenerateDomainModel has run above, and added to the module only
                // when both the constructor flag and the wizard's CanGenerateMicroflow are true.
                Microflow microflow = this.GenerateMicroflow();

                module.AddDocument(microflow);
            }
        }

        private Microflow GenerateMicroflow()
        {
            IModule module = this.wizard.Module;

            var microflow = new Microflow(module, this.wizard.ImportMapping.Name);
            microflow.Init();

            // The first mapping element sets the return type. If IsMany is true, the microflow
            // returns a list of its entity, otherwise a single object. For example, a repeating
            // root element gives DataType.List(Entity).
            ImportMappingObjectElement rootObjectElement = this.wizard.ImportMapping.Elements.First();

            DataType resultType;
            if (rootObjectElement.IsMany)
                resultType = DataType.List(rootObjectElement.Entity);
            else
                resultType = DataType.Object(rootObjectElement.Entity);

            microflow.InitParametersAndReturnType(Enumerable.Empty<NameAndType>(), resultType);

            ReadOnlyList<MicroFlowObject> objects = microflow.ObjectCollection.Objects;

            // Places the action at the integer average of the existing objects' middle points. For
            // example, a start at (100,100) and an end at (300,100) sum to (400,200), and dividing
            // by 2 gives (200,100).
            IntVector2 averagePos = objects.Aggregate(
                IntVector2.Zero,
                (current, o) => current + (IntVector2)o.GetMiddlePoint());
            averagePos /= objects.Count;

            var ma = new ActionActivity(microflow.ObjectCollection, averagePos, "");

            ResultHandling resultHandling;
            // UsingXsd picks the action kind. Both branches leave resultHandling set to the chosen
            // action's result handling for the shared steps that follow.
            if (this.wizard.UsingXsd) // importing firstXSD action
            {
                var importMappingCallAction = new MicroflowActions.ImportXmlAction(ma);
                ma.Action = importMappingCallAction;                

                resultHandling = importMappingCallAction.ResultHandling;
            }
            else
            {
                var webServieceCallAction = new MicroflowActions.CallWebServiceAction(ma);
                ma.Action = webServieceCallAction;                

                // This branch expects the WSDL reference set by CreateFromWsdl. Any other
                // SchemaRef type makes this cast throw InvalidCastException.
                var importMappingWsdlRef =  (ImportMappingWsdlRef)this.wizard.ImportMapping.SchemaRef;
                var importedWebService = Common.IdentifierUtil.Resolve(importMappingWsdlRef.WsdlFileId, module);
                var operationInfo = importedWebService.FindOperation(importMappingWsdlRef.ServiceName, importMappingWsdlRef.OperationName);

                // A request handling is created only when the operation has the matching request
                // element. The true argument feeds the header handling and false feeds the body
                // handling.
                if (operationInfo.GetRequestElement(true) != null)
                {
                    webServieceCallAction.RequestHeaderHandling = new MappingRequestHandling(webServieceCallAction);
                }

                if (operationInfo.GetRequestElement(false) != null)
                {
                    webServieceCallAction.RequestBodyHandling = new MappingRequestHandling(webServieceCallAction);
                }

                resultHandling = webServieceCallAction.ResultHandling;
                webServieceCallAction.ImportedWebServiceId = importMappingWsdlRef.WsdlFileId;
                webServieceCallAction.ServiceName = importMappingWsdlRef.ServiceName;
                webServieceCallAction.OperationName = importMappingWsdlRef.OperationName;
            }

            // The result is stored in a variable named "output", which the end event's "$output"
            // return expression reads.
            resultHandling.SetStoreInVariable(true, "output");
            
            //Now add ImportMappingCall call to this action 
            resultHandling.ImportMappingCall = 
                new ImportMappingCall(resultHandling) 
                { 
                    MappingId = this.wizard.ImportMapping.Identifier 
                };

            //add the action
            microflow.ObjectCollection.AddMicroFlowObject(ma, averagePos);

            //select start/end event and remove its automatic flow and add two flows from start to action to end
            var startMicroFlow = objects.First(o => o is StartEvent);
            // First throws if no EndEvent exists among the objects.
            var end = objects.OfType<EndEvent>().First();

            // Removes the first flow in Flows before adding start-to-action and action-to-end
            // flows. Both new flows use the same pair of connection indices, 1 and 3.
            microflow.RemoveFlow(microflow.Flows[0]);
            microflow.AddFlow(new SequenceFlow(microflow, startMicroFlow, 1, ma, 3));
            microflow.AddFlow(new SequenceFlow(microflow, ma, 1, end, 3));
            
            //Assign return value
            end.ReturnValue = MicroFlowExpression.FromString("$output");

            return microflow;
        }
    }
}

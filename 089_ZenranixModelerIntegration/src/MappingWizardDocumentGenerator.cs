/*
 * Turns the result of a domain model mapping wizard into module documents. GenerateDocuments adds
 * the optional schema and imported web service, then the import mapping, generates the domain
 * model from that mapping, and, when asked and allowed, adds a microflow that calls the mapping.
 * That microflow is built by replacing its initial flow with start, one action activity and end,
 * returning the mapped result through a variable.
 */
using System;
using System.Linq;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
    public class MappingWizardDocumentGenerator
    {
        private readonly IDomainModelMappingWizard wizard;
        private readonly bool generateMicroflow;
        private readonly ImageIdentifier imageId;

        public MappingWizardDocumentGenerator(IDomainModelMappingWizard wizard, bool generateMicroflow, ImageIdentifier imageId)
        {
            this.wizard = wizard;
            this.generateMicroflow = generateMicroflow;
            this.imageId = imageId;
        }

        public void GenerateDocuments()
        {
            var module = wizard.Module;

            if (wizard.Schema != null)
                module.AddDocument(wizard.Schema);

            if (wizard.ImportedWebService != null)
                module.AddDocument(wizard.ImportedWebService);

            module.AddDocument(wizard.ImportMapping);

            // Overwriting is allowed and the log hidden; image data comes from the identifier
            // resolved against the module, and stays null when the identifier or its resolution is
            // null.
            var settings = new MapAutomaticallySettings() { AllowOverwrite = true, ImageData = imageId?.Resolve(module)?.ImageData, ShowLog = false };

            wizard.ImportMapping.GenerateDomainModel(settings, null);

            // generateMicroflow is the caller's choice and CanGenerateMicroflow the wizard's; both
            // must hold.
            if (generateMicroflow && wizard.CanGenerateMicroflow)
            {
                var microflow = GenerateMicroflow();
                module.AddDocument(microflow);
            }
        }

        private Microflow GenerateMicroflow()
        {
            var microflow = new Microflow(wizard.Module, wizard.ImportMapping.Name);
            microflow.Init();

            // Only the first root mapping element decides the return type: if it maps many objects
            // the microflow returns a list of its entity, otherwise a single object.
            var rootObjectMappingElement = wizard.ImportMapping.RootMappingElements.First();

            var returnType = rootObjectMappingElement.GetIsMany() ? DataType.List(rootObjectMappingElement.Entity) : DataType.Object(rootObjectMappingElement.Entity);

            microflow.InitParametersAndReturnType(Enumerable.Empty<NameAndType>(), returnType);

            var oc = microflow.ObjectCollection.Objects;

            // Places the new activity at the average middle point of the objects Init created; for
            // example, middle points (0,0) and (200,100) sum to (200,100) and give (100,50).
            var center = oc.Aggregate(IntVector2.Zero, (current, o) => current + o.GetMiddlePoint()) / oc.Count;

            var actionActivity = new ActionActivity(microflow.ObjectCollection, (Point)center, "");

            ResultHandling resultHandling;

            // With an XSD source the activity is an import action; otherwise it calls the web
            // service operation named in the mapping.
            if (wizard.UsingXsd)
            {
                var importAction = new ImportAction(actionActivity);
                actionActivity.Action = importAction;

                resultHandling = importAction.ResultHandling;
            }
            else
            {
                var webServiceCallAction = new WebServiceCallAction(actionActivity);
                actionActivity.Action = webServiceCallAction;

                var mapping = wizard.ImportMapping;
                var operation = mapping.ImportedWebService.FindOperation(mapping.ServiceName, mapping.OperationName);
                // A request element found with true gets mapped header handling and one found with
                // false gets mapped body handling; without them those handlings are left as the
                // action was constructed.
                if (operation.GetRequestElement(true) != null)
                {
                    webServiceCallAction.RequestHeaderHandling = new MappingRequestHandling(webServiceCallAction);
                }
                if (operation.GetRequestElement(false) != null)
                {
                    webServiceCallAction.RequestBodyHandling = new MappingRequestHandling(webServiceCallAction);
                }

                resultHandling = webServiceCallAction.ResultHandling;

                webServiceCallAction.ImportedWebServiceId = mapping.ImportedWebServiceId;
                webServiceCallAction.ServiceName = mapping.ServiceName;
                webServiceCallAction.OperationName = mapping.OperationName;
            }

            // The result goes into a variable named output, which the end event's return
            // expression refers to below; renaming one requires renaming the other.
            resultHandling.SetStoreInVariable(true, "output");

            var callMapping = new ImportMappingCall(resultHandling);
            callMapping.SetMappingId(wizard.ImportMapping.Identifier);
            resultHandling.ImportMappingCall = callMapping;

            microflow.ObjectCollection.AddMicroflowObject(actionActivity, center);

            // First throws if Init did not create a start event and an end event.
            var startEvent = oc.First(o => o is StartEvent);
            var endEvent = oc.OfType<EndEvent>().First();

            //Remove existing flows
            microflow.RemoveFlow(microflow.Flows[0]);
            microflow.AddFlow(new SequenceFlow(microflow, startEvent, actionActivity));
            microflow.AddFlow(new SequenceFlow(microflow, actionActivity, endEvent));

            endEvent.ReturnValue = MicroflowExpression.FromString("$output");

            return microflow;
        }
    }
}

/*
 * Wires the return value of a generated connector microflow to the response of its web service
 * call. CreateReturnMapping copies the declared return type onto both the call's result handling
 * and the microflow, stores the response in the variable "output", then takes one of two paths.
 * Object or list results get a generated import mapping that must connect every attribute. Simple
 * values are returned directly or, for enumerations, passed through an inserted conversion
 * activity that fills "enumOutput". SetLocations runs last so it can also place that inserted
 * activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Integration.MicroflowActions;
 
namespace Zenranix.Modeler.Integration
{
    public class ConnectorReturnBuilder : ConnectorVariableBuilder
    {
        public ConnectorReturnBuilder(IModule connectorModule, Msd msd, MsdMicroflow msdMicroflow, WebServiceCallAction webServiceCallAction) : base(connectorModule, msd, msdMicroflow, webServiceCallAction)
        {
        }
 
        /// <summary>
        /// Entry point. The return type is written to the result handling and the microflow before
        /// either early return, so a void operation, or one with no response body, still ends up
        /// with matching types but stores nothing in a variable.
        /// </summary>
        public void CreateReturnMapping()
        {
            DataType returnType = this.msd.GetReturnType(this.msdMicroflow);
            this.webServiceCallAction.ResultHandling.VariableDataType = returnType;
            this.microflow.ReturnType = returnType;
            if (returnType == DataType.Void)
            {
                return;
            }
            IOperationInfo operationInfo = this.webServiceCallAction.ImportedWebService.FindOperation(this.msdMicroflow.Name);
            if (operationInfo.ResponseBodyElement == null)
            {
                return;
            }
            // Every later step reads the result as $output, so this variable name has to match the
            // expressions built below.
            this.webServiceCallAction.ResultHandling.SetStoreInVariable(true, "output");
            if (returnType.IsObjectOrList)
            {
                this.CreateObjectReturnMapping();
            }
            else
            {
                this.CreateValueReturnMapping();
            }
            // Layout runs only after the enumeration conversion activity may have been added,
            // because it repositions that activity too.
            this.SetLocations();
        }
 
        /// <summary>
        /// Returns null unless the described return type is the literal "Enumeration" and the
        /// connector module holds an enumeration whose name equals the type specification; a null
        /// result makes the caller return the raw string.
        /// </summary>
        private Enumeration GetEnumeration()
        {
            if (this.msdMicroflow.ReturnType == "Enumeration")
            {
                return FolderUtil.GetDocuments<Enumeration>(this.connectorModule, false).FirstOrDefault((Enumeration e) => e.Name == this.msdMicroflow.ReturnTypeSpecification);
            }
            return null;
        }
 
        /// <summary>
        /// Only the first end event is rewired, so a microflow with several end events keeps the
        /// others unchanged.
        /// </summary>
        private void CreateValueReturnMapping()
        {
            EndEvent endEvent = Enumerable.First(Enumerable.OfType<EndEvent>(this.microflow.ObjectCollection.Objects));
            Enumeration enumeration = this.GetEnumeration();
            if (enumeration == null)
            {
                endEvent.ReturnValue = MicroflowExpression.FromString("$output");
                return;
            }
            this.CreateConvertToEnumerationAction(enumeration);
            endEvent.ReturnValue = MicroflowExpression.FromString("$enumOutput");
        }
 
        private void CreateObjectReturnMapping()
        {
            // The end event returns $output even if no mapping is created further down.
            Enumerable.First(Enumerable.OfType<EndEvent>(this.microflow.ObjectCollection.Objects)).ReturnValue = MicroflowExpression.FromString("$output");
            IOperationInfo operationInfo = this.webServiceCallAction.ImportedWebService.FindOperation(this.msdMicroflow.Name);
            // This flag is set before the response body is read again below.
            operationInfo.DisallowOptimizedResponseElement = true;
            if (operationInfo.ResponseBodyElement == null)
            {
                return;
            }
            // A null mapping leaves the result handling without an import mapping call.
            IImportMapping importMapping = this.CreateImportMapping(operationInfo);
            if (importMapping == null)
            {
                return;
            }
            // Throws on the first value element that found no attribute, so an incomplete mapping
            // is never attached.
            foreach (IObjectMappingElement objectMappingElement in importMapping.RootMappingElements)
            {
                this.CheckMappingElement(objectMappingElement);
            }
            ImportMappingCall operation = new ImportMappingCall(this.webServiceCallAction.ResultHandling);
            operation.SetMappingId(importMapping.Identifier);
            this.webServiceCallAction.ResultHandling.ImportMappingCall = operation;
        }
 
        /// <summary>
        /// Seeds the domain model lookup so the root maps to the declared return entity, keyed by
        /// that entity's name. For non-object return types the dictionary stays empty.
        /// </summary>
        private IDictionary<string, Zenranix.Modeler.DomainModels.IEntity> GetPredefinedMapping()
        {
            Dictionary<string, Zenranix.Modeler.DomainModels.IEntity> dictionary = new Dictionary<string, Zenranix.Modeler.DomainModels.IEntity>();
            DataType returnType = this.msd.GetReturnType(this.msdMicroflow);
            if (returnType.IsObjectOrList)
            {
                dictionary[returnType.EntityId.Name] = IdentifierUtil.Resolve<Zenranix.Modeler.DomainModels.IEntity>(returnType.EntityId, this.connectorModule);
            }
            return dictionary;
        }
 
        private IImportMapping CreateImportMapping(IOperationInfo operationInfo)
        {
            // For an operation named GetOrder the document is named GetOrder_Return_Mapping.
            string name = operationInfo.Name + "_Return_Mapping";
            ImportMapping importMapping = new ImportMapping(this.connectorModule, name);
            // The mapping document is added to the module before its elements are generated.
            this.connectorModule.AddDocument(importMapping, false, false, true);
            importMapping.ImportedWebServiceId = operationInfo.ImportedWebServiceIdentifier;
            importMapping.ServiceName = operationInfo.Container.Name;
            importMapping.OperationName = operationInfo.Name;
            IMappingElement mappingElement = new ConnectorReturnMappingElementGenerator().CreateMappingElement(importMapping, operationInfo.ResponseBodyElement);
            IObjectMappingElement objectMappingElement = mappingElement as IObjectMappingElement;
            if (objectMappingElement == null)
            {
                return null;
            }
            importMapping.SetMappingElements(new IObjectMappingElement[] { objectMappingElement });
            // Entities are matched against the connector module's domain model, with the declared
            // return entity forced for the root name.
            new DomainModelFinder().Map(importMapping.RootMappingElements.ToList(), this.connectorModule.DomainModel, this.GetPredefinedMapping());
            return importMapping;
        }
 
        /// <summary>
        /// Inserts a call to the enumeration's FromString microflow between the web service call
        /// and the end event. The first flow leaving the call activity is removed and replaced by
        /// two sequence flows through the new activity. Lookups use First, so a missing call
        /// activity, end event, flow, conversion microflow or parameter throws
        /// InvalidOperationException.
        /// </summary>
        private void CreateConvertToEnumerationAction(Enumeration enumeration)
        {
            var microflowObjectCollection = this.microflow.ObjectCollection.Objects;
            IModule module = this.microflow.GetModule();
            ActionActivity callWebServiceActivity = Enumerable.First(Enumerable.OfType<ActionActivity>(microflowObjectCollection), (ActionActivity a) => a.Action is WebServiceCallAction);
            EndEvent endEvent = Enumerable.First<EndEvent>(microflowObjectCollection.OfType<EndEvent>());
            // Midpoint of the two shapes, with each coordinate halved before adding. For example,
            // x values of 101 and 301 give 50 + 150 = 200.
            Location point = new Location(callWebServiceActivity.GetMiddlePoint().X / 2 + endEvent.GetMiddlePoint().X / 2, callWebServiceActivity.GetMiddlePoint().Y / 2 + endEvent.GetMiddlePoint().Y / 2);
            ActionActivity actionActivity = new ActionActivity(this.microflow.ObjectCollection, point, "");
            this.microflow.ObjectCollection.AddMicroflowObject(actionActivity, (Point)point);
            MicroflowBase microflowBase = (MicroflowBase)this.microflow;
            Flow flow = Enumerable.First<Flow>(microflowBase.Flows, (Flow f) => f.Origin == callWebServiceActivity);
            microflowBase.RemoveFlow(flow);
            this.microflow.AddFlow(new SequenceFlow(microflowBase, callWebServiceActivity, actionActivity, 1, 3));
            this.microflow.AddFlow(new SequenceFlow(microflowBase, actionActivity, endEvent, 1, 3));
            MicroflowCallAction operation = new MicroflowCallAction(actionActivity);
            actionActivity.Action = operation;
            string conversionMicroflowName = enumeration.Name + "FromString";
            // Searched in the microflow's own module by the name pattern Enumeration +
            // "FromString", e.g. Color gives ColorFromString.
            Microflow microflow = Enumerable.First<Microflow>(FolderUtil.GetDocuments<Microflow>(module, false), (Microflow m) => m.Name == conversionMicroflowName);
            operation.MicroflowCall.MicroflowId = microflow.Identifier;
            MicroflowExpression value = MicroflowExpression.FromString("$output");
            // Only the first parameter of the conversion microflow is filled, with the raw $output
            // string.
            MicroflowParameterIdentifier microflowParameterIdentifier = (MicroflowParameterIdentifier)Enumerable.First<IMicroflowParameter>(microflow.GetParameters()).Identifier;
            MicroflowCallParameterMapping entry = new MicroflowCallParameterMapping(operation.MicroflowCall, microflowParameterIdentifier, value);
            operation.MicroflowCall.ParameterMappings.Add(entry);
            operation.UseReturnVariable = true;
            // This variable name must match the $enumOutput expression set on the end event.
            operation.VariableName = "enumOutput";
        }
 
        /// <summary>
        /// Places the web service call halfway between the start and end events, on the start
        /// event's y. For example, start x 100 and end x 500 put the call at 300. For enumeration
        /// results, the last microflow call activity then goes halfway between the call and the
        /// end, at 400.
        /// </summary>
        private void SetLocations()
        {
            IReadOnlyCollection<IMicroflowObject> objects = this.microflow.ObjectCollection.Objects;
            StartEvent startEvent = Enumerable.First<StartEvent>(objects.OfType<StartEvent>());
            EndEvent endEvent = Enumerable.First<EndEvent>(objects.OfType<EndEvent>());
            int y = startEvent.RelativeMiddlePoint.Y;
            List<ActionActivity> list = Enumerable.OfType<ActionActivity>(objects).ToList<ActionActivity>();
            ActionActivity actionActivity = Enumerable.First<ActionActivity>(list, (ActionActivity a) => a.Action is WebServiceCallAction);
            int x = startEvent.GetMiddlePoint().X / 2 + endEvent.GetMiddlePoint().X / 2;
            actionActivity.RelativeMiddlePoint = new Location(x, y);
            IEnumerable<ActionActivity> enumerable = list.Where((ActionActivity a) => a.Action is MicroflowCallAction);
            if (this.microflow.ReturnType.IsEnumeration && enumerable.Any())
            {
                ActionActivity actionActivity2 = enumerable.Last<ActionActivity>();
                int x2 = actionActivity.GetMiddlePoint().X / 2 + endEvent.GetMiddlePoint().X / 2;
                actionActivity2.RelativeMiddlePoint = new Location(x2, y);
            }
        }
    }
}

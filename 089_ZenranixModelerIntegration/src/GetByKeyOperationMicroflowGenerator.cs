/*
 * Builds a microflow that looks up one object of an entity by a key attribute and returns it, or
 * sets the HTTP response to 404 and returns empty when nothing matches. Generate first lets the
 * base class set up the microflow, then adds the httpResponse and key parameters and chains a
 * retrieve, an exclusive split, a second end event and a change action off the start event.
 * RetrieveByKey and SetupEndEvent configure the retrieve and the new end event, while the split
 * and the 404 change come from the base class.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Integration
{
    public class GetByKeyOperationMicroflowGenerator: ObjectRetrievingMicroflowGenerator
    {
        private readonly IAttr keyAttribute;
        private readonly string keyParameterName;

        public GetByKeyOperationMicroflowGenerator(PublishedRestServiceResource resource, IEntity entity, IAttr keyAttribute, string keyParameterName)
            :base(resource?.Container?.Container, entity)
        {
            // A null key attribute fails here, because its name and type are needed later in
            // Generate and RetrieveByKey.
            this.keyAttribute = keyAttribute ?? throw new ArgumentNullException("keyAttribute");
            this.keyParameterName = keyParameterName;

            // For an entity named Order this gives "Order_Get_ByKey".
            suggestedName = $"{entity.Name}_Get_ByKey";
        }

        public override Microflow Generate()
        {
            base.Generate();

            var objectType = DataType.Object(this.Entity);

            microflowParameters.Add(new NameAndType("httpResponse", SystemModuleDataTypes.HttpResponseType));
            // The key parameter takes the key attribute's data type, and its name is the variable
            // that the XPath built in RetrieveByKey refers to.
            microflowParameters.Add(new NameAndType(keyParameterName, keyAttribute.Type.GetDataType()));
            microflow.InitParametersAndReturnType(microflowParameters, objectType);
            
            // The split's existing branch leads to EndEvent, and AddEndEvent adds the other
            // branch's end, before which the 404 change action is inserted.
            this.StartEvent
                .InsertMicroflowAction<RetrieveAction>(RetrieveByKey)
                .InsertExclusiveSplit(this.EndEvent, SplitOnObjectExists)
                .AddEndEvent(SetupEndEvent)
                .InsertMicroflowActionBefore<ChangeAction>(Set404NotFound);

            // The original end event returns the retrieved variable, for example "$Order".
            SetReturnValue(MicroflowExpression.FromString("$" + RetrievedObjectParameterName));
            return microflow;
        }

        private void RetrieveByKey(RetrieveAction retrieveAction)
        {
           retrieveAction.VariableName = this.RetrievedObjectParameterName;
           var databaseSource = new DatabaseRetrieveSource(retrieveAction)
           {
               EntityId = Entity.Identifier
           };
           // SingleObject makes the variable hold one object rather than a list, which is what the
           // split's "!= empty" test checks.
           databaseSource.Range = new ConstantRange(databaseSource)
           {
               SingleObject = true
           };
           // For key attribute Code and parameter name code this yields "[Code=$code]".
           databaseSource.XPathConstraint = XPathConstraint.FromString($"[{keyAttribute.Name}=${keyParameterName}]");
           retrieveAction.RetrieveSource = databaseSource;
        }

        private static void SetupEndEvent(EndEvent endEvent)
        {
            endEvent.ReturnValue = MicroflowExpression.FromString("empty");

            // The new end event's first incoming flow is the one coming from the split.
            var flowToEnd = endEvent.GetIncomingSequenceFlows().First();

            if(flowToEnd.Origin is ExclusiveSplit exclusiveSplit)
            {
                var casesToResolve = exclusiveSplit.FindCasesNotCovered();
                
                // SplitOnObjectExists has already given one outgoing flow the first case value, so
                // this flow gets a case the split does not yet cover, or null if none is left.
                flowToEnd.CaseValue = casesToResolve.FirstOrDefault();
            }
        }
    }
}

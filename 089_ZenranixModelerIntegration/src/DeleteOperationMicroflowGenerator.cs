/*
 * Generates a microflow that deletes one entity object found by a key value. Generate lets the
 * base create the microflow, then adds a key parameter, an httpResponse parameter and a void
 * return type. After the start event it inserts a single-object database retrieve by key, followed
 * by a split configured by SplitOnObjectExists. On the split's existing path it inserts either a
 * plain delete or an external delete, chosen by the entity's capabilities. A second end event is
 * added off the split and preceded by a change action that Set404NotFound configures.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;
using System;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    public class DeleteOperationMicroflowGenerator : ObjectRetrievingMicroflowGenerator
    {
        private readonly IAttr keyAttribute;
        private readonly string keyParameterName;

        public DeleteOperationMicroflowGenerator(PublishedRestServiceResource resource, IEntity entity, IAttr keyAttribute,
            string keyParameterName) : base(resource?.Container?.Container, entity)
        {
            // The key attribute is required because it supplies both the parameter type and the
            // retrieve constraint; keyParameterName is passed on unchecked.
            this.keyAttribute = keyAttribute ?? throw new ArgumentNullException(nameof(keyAttribute));
            this.keyParameterName = keyParameterName;
            // An entity named Order suggests "Order_Delete", which is only a suggestion for the
            // document name.
            suggestedName = entity.Name + "_Delete";
        }

        public override Microflows.Microflow Generate()
        {
            // base.Generate must run first, because it creates the microflow that every later line
            // modifies.
            base.Generate();
            microflowParameters.Add(new NameAndType(keyParameterName, keyAttribute.Type.GetDataType()));
            microflowParameters.Add(new NameAndType("httpResponse", SystemModuleDataTypes.HttpResponseType));
            microflow.InitParametersAndReturnType(microflowParameters, DataType.Void);

            // The retrieve goes onto the start event's outgoing flow, and the split goes onto the
            // retrieve's outgoing flow, ahead of the microflow's first end event.
            var splitOnObjectExists = StartEvent
                .InsertMicroflowAction<RetrieveAction>(RetrieveObject)
                .InsertExclusiveSplit(EndEvent, SplitOnObjectExists);

            // If neither capability succeeds, no delete action is inserted, and the split's
            // existing path runs straight to the end event.
            if (Entity.Capabilities.CanUseDeleteAction.Successful)
                splitOnObjectExists.InsertMicroflowAction<DeleteAction>(DeleteObject);
            else if (Entity.Capabilities.CanUseDeleteExternalAction.Successful)
                splitOnObjectExists.InsertMicroflowAction<DeleteExternalObject>(DeleteExternalObject);

            // The new end event sits 100 units below the split and is linked from connection index
            // 2 to index 0. SetupEndEvent picks its case, and the change action is then inserted
            // on that new flow.
            splitOnObjectExists
                .AddEndEvent(SetupEndEvent, 2, 0)
                .InsertMicroflowActionBefore<ChangeAction>(Set404NotFound);

            return microflow;
        }

        private void RetrieveObject(RetrieveAction retrieveAction)
        {
            retrieveAction.VariableName = RetrievedObjectParameterName;
            var databaseRetrieveSource = new DatabaseRetrieveSource(retrieveAction)
            {
                EntityId = Entity.Identifier,
            };
            // SingleObject makes the retrieve yield one object or none, which is what the split
            // then tests.
            databaseRetrieveSource.Range = new ConstantRange(databaseRetrieveSource)
            {
                SingleObject = true,
            };
            // For key attribute Id and parameter OrderId this produces the constraint
            // [Id=$OrderId].
            databaseRetrieveSource.XPathConstraint = XPathConstraint.FromString($"[{keyAttribute.Name}=${keyParameterName}]");
            retrieveAction.RetrieveSource = databaseRetrieveSource;
        }

        private void DeleteObject(DeleteAction deleteAction)
        {
            deleteAction.DeleteVariableName = RetrievedObjectParameterName;
        }

        private void DeleteExternalObject(DeleteExternalObject deleteExternalAction)
        {
            deleteExternalAction.VariableName = RetrievedObjectParameterName;
        }

        private static void SetupEndEvent(Microflows.EndEvent endEvent)
        {
            // AddEndEvent has just connected this end event, so its first incoming flow is the new
            // branch. That branch gets the first case value the split does not cover yet, or the
            // default value if none is left.
            var flow = endEvent.GetIncomingSequenceFlows().First();
            if (flow.Origin is Microflows.ExclusiveSplit split)
            {
                var unusedCaseValues = split.FindCasesNotCovered();
                flow.CaseValue = unusedCaseValues.FirstOrDefault();
            }
        }
    }
}

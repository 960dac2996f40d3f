/*
 * Generates a microflow that retrieves every object of an entity from the database and returns
 * them as a list. Generate lets the base create the microflow and declares a list of the entity as
 * the return type without adding parameters. It then inserts a retrieve after the start event and
 * makes the end event return the variable that the retrieve fills.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using System;

namespace Zenranix.Modeler.Integration
{
    public class GetAllOperationMicroflowGenerator : MicroflowGenerator
    {
        private readonly IEntity entity;

        public GetAllOperationMicroflowGenerator(PublishedRestServiceResource resource, IEntity entity) : base(resource?.Container?.Container)
        {
            this.entity = entity ?? throw new ArgumentNullException(nameof(entity));
            // An entity named Order suggests "Order_Get_All".
            suggestedName = entity.Name + "_Get_All";
        }

        /// <summary>
        /// The retrieve's output and the return expression both use this name, so they stay in
        /// step: Order gives OrderList, returned as $OrderList.
        /// </summary>
        private string VariableName => entity.Name + "List";

        public override Microflows.Microflow Generate()
        {
            base.Generate();

            var returnType = DataType.List(entity);
            microflow.InitParametersAndReturnType(this.microflowParameters, returnType);

            StartEvent.InsertMicroflowAction<RetrieveAction>(RetrieveAll);

            SetReturnValue(MicroflowExpression.FromString("$" + VariableName));

            return microflow;
        }

        private void RetrieveAll(RetrieveAction retrieveAction)
        {
            retrieveAction.VariableName = VariableName;
            var databaseRetrieveSource = new DatabaseRetrieveSource(retrieveAction)
            {
                EntityId = entity.Identifier,
            };
            // SingleObject is false so that the retrieve yields a list, which matches the declared
            // list return type.
            databaseRetrieveSource.Range = new ConstantRange(databaseRetrieveSource)
            {
                SingleObject = false,
            };
            retrieveAction.RetrieveSource = databaseRetrieveSource;
        }
    }
}

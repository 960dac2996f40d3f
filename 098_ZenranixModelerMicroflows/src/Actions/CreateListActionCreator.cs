/*
 * Builds a CreateListAction for a given entity and fills in the entity and a generated variable
 * name.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [Service]
    internal class CreateListActionCreator : MicroflowActionCreator<Entity, CreateListAction>
    {
        public override bool CanCreate(MicroflowBase microflowBase, object obj, object selection)
        {
            // Accepts only an entity, and only when the selected activity already holds a
            // create-list action.
            return obj is Entity && selection is ActionActivity parent && parent.Action is CreateListAction;
        }

        public override CreateListAction CreateAction(ActionActivity container, Entity entity)
        {
            var action = new CreateListAction(container)
            {
                EntityId = entity.Identifier
            };

            // The entity is set first, so VariableDataType is already the list type when the name
            // is generated.
            action.OutputVariableName = new MicroflowVariableNameGenerator().GenerateVariableName(action.GetMicroflow(), action.VariableDataType);
            return action;
        }
    }
}

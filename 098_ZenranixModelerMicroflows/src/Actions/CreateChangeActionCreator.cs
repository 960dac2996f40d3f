/*
 * Service that builds a create-object action for an entity when the selection is an activity
 * already holding a create/change action. CanCreate tests both the dropped object and the
 * selection. CreateAction sets EntityId before naming the output variable, because the name is
 * generated from the action's VariableDataType.
 */
using System;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ServiceAttribute]
    internal class CreateChangeActionCreator : MicroflowActionCreator<Entity, CreateChangeAction>
  {
    public override bool CanCreate(MicroflowBase microflowBase, object obj, object selection)
    {
      return obj is Entity && (selection is ActionActivity && (selection as ActionActivity).Action is CreateChangeAction);
    }

    public override CreateChangeAction CreateAction(ActionActivity container, Entity entity)
    {
      CreateChangeAction createChangeAction = new CreateChangeAction(container)
      {
        EntityId = entity.Identifier
      };
      // The name is generated for the enclosing microflow with the prefix "New".
      createChangeAction.OutputVariableName = new MicroflowVariableNameGenerator().GenerateVariableName(createChangeAction.GetMicroflow(), createChangeAction.VariableDataType, "New");
      return createChangeAction;
    }
  }
}

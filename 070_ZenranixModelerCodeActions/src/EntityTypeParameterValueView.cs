/*
 * Value view where the argument is an entity rather than an expression. A single identifier
 * selector, labelled with the parameter's name, reads and writes ParameterValue.EntityId and picks
 * entities through CommonSelectors.SelectEntity in the microflow action's context.
 */
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.CodeActions.CallActions;

namespace Zenranix.Modeler.CodeActions
{
	internal class EntityTypeParameterValueView : DefaultParameterValueView<EntityTypeParameterType, EntityTypeCodeActionParameterValue>
	{
		public EntityTypeParameterValueView(EntityTypeParameterType parameterType, EntityTypeCodeActionParameterValue parameterValue)
			: base(parameterType, parameterValue)
		{
		}

		public override void CollectControls(UIFramework.IGroup grp, IMicroflowAction action)
		{
			grp
				.AddIdentifierSelector<EntityIdentifier, IEntity>(action, this.DefaultParameterName, entity => CommonSelectors.SelectEntity(action, entity))
				.Get(() => this.ParameterValue.EntityId)
				.Set(v => this.ParameterValue.EntityId = v);
		}
	}
}

/*
 * Edits an entity argument with an identifier selector. The candidates are filtered by
 * `CommonSelectors.SelectEntity` in the call's context, and the result is written to the value's
 * `EntityId`.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	internal class EntityTypeParameterValueView : DefaultParameterValueView<EntityTypeParameterType, EntityTypeJavaActionParameterValue>
	{
		public EntityTypeParameterValueView(EntityTypeParameterType parameterType, EntityTypeJavaActionParameterValue parameterValue) : base(parameterType, parameterValue)
		{
		}

		public override void CollectControls(IGroup grp, JavaActionCallAction javaActionCallAction)
		{
			// The label comes from the parameter name, and the getter and setter read and write
			// the entity identifier directly.
			GroupBaseUtil.AddIdentifierSelector<EntityIdentifier, IEntity>(grp, javaActionCallAction, base.DefaultParameterName, (IEntity entity) => CommonSelectors.SelectEntity(javaActionCallAction, entity, false)).Get(() => base.ParameterValue.EntityId).Set(delegate(EntityIdentifier v)
			{
				base.ParameterValue.EntityId = v;
			});
		}
	}
}

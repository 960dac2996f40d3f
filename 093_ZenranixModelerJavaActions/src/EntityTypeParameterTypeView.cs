/*
 * Shows the type parameter controls of an entity parameter, but only when the Java action declares
 * at least one type parameter.
 */
using System;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	internal class EntityTypeParameterTypeView : DefaultParameterTypeView<EntityTypeParameterType>
	{
		public EntityTypeParameterTypeView(EntityTypeParameterType parameterType) : base(parameterType)
		{
		}

		public override void CollectControls(IGroup grp, IJavaAction javaAction)
		{
			bool flag = !Enumerable.Any(javaAction.TypeParameters);
			if (!flag)
			{
				// The state is read once when the controls are collected. The checkbox getter and
				// the combo box's presence use this snapshot, not later changes.
				bool hasTypeParameter = base.ParameterType.TypeParameter != null;
				GroupUtil.AddCheckBox(grp, "Fills in a type parameter").Get(() => hasTypeParameter).Set(delegate(bool v)
				{
					// Ticking the box binds the first declared type parameter, and unticking it
					// clears the binding to null.
					base.ParameterType.TypeParameter = (v ? Enumerable.FirstOrDefault(javaAction.TypeParameters) : null);
				});
				bool flag2 = !hasTypeParameter;
				if (!flag2)
				{
					// The combo box appears only if a type parameter was set when the controls
					// were collected, and it lists every type parameter of the action.
					GroupUtil.AddComboBox<TypeParameter>(grp, "Type parameter", javaAction.TypeParameters, (TypeParameter t) => t.ToString()).Get(() => base.ParameterType.TypeParameter).Set(delegate(TypeParameter v)
					{
						base.ParameterType.TypeParameter = v;
					});
				}
			}
		}
	}
}

/*
 * Type view that lets a parameter optionally fill in one of the code action's type parameters. A
 * check box turns this on or off, and a combo box chooses which type parameter. No controls are
 * added when the code action declares no type parameters.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// A view for editing an <see cref="EntityTypeParameterType"/>.
	/// </summary>
	internal class EntityTypeParameterTypeView : DefaultParameterTypeView<EntityTypeParameterType>
	{
		public EntityTypeParameterTypeView(EntityTypeParameterType parameterType)
			: base(parameterType)
		{
		}

		public override void CollectControls(IGroup grp, ICodeAction codeAction)
		{
			if (!codeAction.TypeParameters.Any())
			{
				return;
			}

			// Captured once, so the check box's Get and the combo box's presence reflect the state
			// at collection time, not later toggles.
			var hasTypeParameter = this.ParameterType.TypeParameter != null;

			grp
				.AddCheckBox("Fills in a type parameter")
				.Get(() => hasTypeParameter)
				.Set(v => this.ParameterType.TypeParameter = v ? codeAction.TypeParameters.FirstOrDefault() : null);

			if (hasTypeParameter)
			{
				grp.AddComboBox("Type parameter", codeAction.TypeParameters, t => t.ToString())
					.Get(() => this.ParameterType.TypeParameter)
					.Set(v => this.ParameterType.TypeParameter = v);
			}
		}
	}
}

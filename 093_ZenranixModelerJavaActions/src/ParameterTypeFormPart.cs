/*
 * Form section that lets the user switch a parameter between types. It builds one type view per
 * registered definition. The definition that claims the current type reuses it, and the others get
 * a new type. The combo box swaps the current view, and on OK the chosen view commits and its type
 * goes into the pointer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.JavaActions
{
	internal class ParameterTypeFormPart
	{
		private readonly IList<IParameterTypeView> selectableTypeViews;

		private readonly JavaActionParameter parameter;

		private readonly Pointer<ParameterType> typePointer;

		private IParameterTypeView currentTypeView;

		public ParameterTypeFormPart(JavaActionParameter parameter, Pointer<ParameterType> typePointer)
		{
			this.parameter = parameter;
			this.typePointer = typePointer;
			IList<IParameterTypeDefinition> parameterTypeDefinitions = ServiceLocator.Resolve<IParameterTypeManager>().GetParameterTypeDefinitions();
			ParameterType parameterType = typePointer.Get();
			selectableTypeViews = (from t in parameterTypeDefinitions
			select t.CreateTypeView(t.IsFor(parameterType) ? parameterType : t.CreateParameterType(parameter))).ToList();
			// First throws if no definition claimed the current type.
			currentTypeView = selectableTypeViews.First((IParameterTypeView tv) => tv.ParameterType == parameterType);
		}

		public void CollectControls(IGroup form)
		{
			form.AddComboBox("Type", selectableTypeViews, (IParameterTypeView t) => t.Caption).Get(() => currentTypeView).Set(delegate(IParameterTypeView v)
			{
				currentTypeView = v;
			});
			currentTypeView.CollectControls(form, parameter.Container);
		}

		public bool OnOKPressed()
		{
			if (!currentTypeView.OnOKPressed())
			{
				return false;
			}
			// Skipped when the view refuses OK, which leaves the old type in place.
			typePointer.Set(currentTypeView.ParameterType);
			return true;
		}
	}
}

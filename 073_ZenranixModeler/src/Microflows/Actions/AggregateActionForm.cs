/*
 * Dialog for editing an AggregateAction. An input part is built from all scope variables and their
 * list-typed subset, an action group edits the function and attribute, and an output part edits
 * the result name. Changing the function or attribute regenerates the suggested output name, and
 * OnOKPressed validates the choices before the dialog accepts them.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	public class AggregateActionForm : MicroflowActionForm<AggregateAction>
	{
		private readonly InputVariableFormPart inputVariablePart;

		private readonly OutputVariableFormPart outputVariableFormPart;

		private readonly List<Variable> scopeVariables;

		public AggregateActionForm(AggregateAction action) : base(action)
		{
			scopeVariables = action.Container.ScopeVariables;
			List<Variable> scopeListVariables = scopeVariables.Where(v => v.DataType.Kind == Zenranix.Modeler.Common.DataTypeKind.List).ToList();
			inputVariablePart = new InputVariableFormPart(scopeVariables, scopeListVariables, PointerUtil.New(() => action.InputVariableName, delegate(string v)
			{
				action.AttributeId = null;
				action.InputVariableName = v;
			}));
			outputVariableFormPart = new OutputVariableFormPart(action.GetMicroflow(), PointerUtil.New(() => action.VariableName, delegate(string v)
			{
				action.VariableName = v;
			}));
		}

		protected override void CollectInputControls(IGroup inputGroup)
		{
			inputVariablePart.CollectControls(inputGroup, "List");
		}

		protected override void CollectActionControls(IGroup form)
		{
			GroupBoxSpec groupBoxSpec = form.AddGroupBox("Action");
			groupBoxSpec.AddComboBoxEnum<AggregateFunctionEnum>("Function").Get(() => Element.AggregateFunction).Set(delegate(AggregateFunctionEnum v)
			{
				Element.AggregateFunction = v;
				UpdateVariableName();
			});
			// The attribute choices come from the list currently named on the action; only numeric
			// attributes of its entity are offered.
			Variable inputVariable = scopeVariables.FirstOrDefault((Variable v) => v.Name == Element.InputVariableName);
			IEnumerable<AttributeIdentifier> attributesValidForAggregateAction = AggregateActionExtensions.GetAttributesValidForAggregateAction(Element, inputVariable);
			// The attribute box is editable only when the function needs an attribute, judged from
			// the function at the moment the controls are collected.
			groupBoxSpec.AddComboBox("Attribute", attributesValidForAggregateAction, (AttributeIdentifier i) => i.Name).Get(() => Element.AttributeId).Set(delegate(AttributeIdentifier v)
			{
				Element.AttributeId = v;
				UpdateVariableName();
			})
				.Editable(AggregateActionExtensions.ShouldHaveAnAttributeDefined(Element.AggregateFunction));
		}

		protected override void CollectOutputControls(IGroup outputGroup)
		{
			outputVariableFormPart.CollectControls(outputGroup);
		}
		/// <summary>
		/// Called after each function or attribute change; for example switching to Average with
		/// attribute Price proposes AveragePrice.
		/// </summary>
		private void UpdateVariableName()
		{
			string name =  AggregateActionExtensions.SuggestVariableName(Element.AggregateFunction, Element.AttributeId);
			 outputVariableFormPart.UpdateName(name);
		}

		/// <summary>
		/// Checks run in order: a list is chosen, an attribute is present when required, then the
		/// output part's own validation, which shows its error and blocks OK when it fails. Only
		/// after all pass is a leftover attribute cleared for Count, so a Count accepted here is
		/// stored without one.
		/// </summary>
		public override bool OnOKPressed()
		{
			if (Element.InputVariableName == "")
			{
				Dialogs.Error("Please select a List.");
				return false;
			}
			if (AggregateActionExtensions.ShouldHaveAnAttributeDefined(Element.AggregateFunction) && Element.AttributeId == null)
			{
				Dialogs.Error("Please select an attribute.");
				return false;
			}
			if (outputVariableFormPart.OnOKPressed().ShowErrorDialog())
			{
				return false;
			}
			if (!AggregateActionExtensions.ShouldHaveAnAttributeDefined(Element.AggregateFunction))
			{
				Element.AttributeId = null;
			}
			return true;
		}
	}
}

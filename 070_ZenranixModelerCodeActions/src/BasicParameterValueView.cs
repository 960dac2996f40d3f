/*
 * Builds the argument picker for a basic code-action parameter inside a microflow action: a
 * drop-down of candidate expressions plus an Edit button that opens an expression editor.
 * CollectControls gets the fixed candidates from GetAllowedValues. It then appends at most one
 * custom-expression entry when the current or last edited expression is not among them. The
 * drop-down reads and writes ParameterValue.Argument directly. EditValue updates both the argument
 * and latestCustomExpression, so an edited expression stays selectable after the user switches to
 * a listed value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Collections;
using MicroflowExpression = Zenranix.Modeler.Microflows.Expressions.MicroflowExpression;

namespace Zenranix.Modeler.CodeActions
{
	internal abstract class BasicParameterValueView : DefaultParameterValueView<BasicParameterType, BasicCodeActionParameterValue>
	{
		/// <summary>
		/// Last custom argument, seeded from the stored argument and replaced after each confirmed
		/// edit. It lets a custom expression reappear as an option after another choice was picked.
		/// </summary>
		private MicroflowExpression latestCustomExpression;

		protected BasicParameterValueView(BasicParameterType parameterType, BasicCodeActionParameterValue parameterValue)
			: base(parameterType, parameterValue)
		{
			this.latestCustomExpression = parameterValue.Argument;
		}

		public override void CollectControls(IGroup grp, IMicroflowAction action)
		{
			MicroflowExpression currentExpression = this.ParameterValue.Argument;
			var allowedValues = this.GetAllowedValues(action, currentExpression);

			// Matches use Equals on each wrapper's Value. The none entry has a null Value, so a
			// null argument is excluded up front.
			bool currentExpressionIsNotInAllowedValues = currentExpression != null && !allowedValues.Any(v => Equals(v.Value, currentExpression));
			bool latestCustomExpressionIsValid = this.latestCustomExpression != null && !allowedValues.Any(x => Equals(x.Value, this.latestCustomExpression));

			// Only one custom entry is added, and the current argument wins. For example, with
			// argument "true" (listed) and latest "$x + 1", the latter is added so the user can
			// switch back to it.
			if (currentExpressionIsNotInAllowedValues)
			{
				allowedValues.Add(CreateCustomExpressionWrapper(currentExpression));
			}
			else if (latestCustomExpressionIsValid)
			{
				allowedValues.Add(CreateCustomExpressionWrapper(this.latestCustomExpression));
			}

			this.CollectEditAndChoiceControl(grp, this.DefaultParameterName, action, allowedValues);
		}

		private List<ParameterValueWrapper> GetAllowedValues(IMicroflowAction microflowAction, MicroflowExpression currentExpression)
		{
			bool isSelectValue = currentExpression == null;
			// The null entry prompts for a value while nothing is set and reads "(none)" once an
			// argument exists.
			string noneText = isSelectValue ? $"(Select a value of type {this.GetParameterTypeText()})" : "(none)";
			var noneValue = new ParameterValueWrapper(null, noneText);
			
			var defaultValues = GetDefaultValues(microflowAction);
			var parameterType = ParameterType.Container.Type.GetMxType();
			var emptyExpression = GetEmptyExpression(microflowAction, parameterType);
			var runtimeTokensExpressions = GetRuntimeTokensExpressions(parameterType);
			var variables = GetVariables(microflowAction, parameterType);

			// The concatenation order is the drop-down order: none, empty, subclass defaults,
			// variables, then runtime tokens.
			return Enumerable.Empty<ParameterValueWrapper>().Append(noneValue)
			                 .Concat(emptyExpression)
							 .Concat(defaultValues)
			                 .Concat(variables)
			                 .Concat(runtimeTokensExpressions).ToList();
		}

		protected virtual IEnumerable<ParameterValueWrapper> GetDefaultValues(IMicroflowAction action)
		{
			return Enumerable.Empty<ParameterValueWrapper>();
		}

		private List<ParameterValueWrapper> GetVariables(IMicroflowAction microflowAction, MxType parameterType)
		{
			// Each matching variable becomes the expression "$name", and the same text is used as
			// its caption.
			return GetMatchingVariables(parameterType, microflowAction).Select(v => new ParameterValueWrapper(MicroflowExpression.FromString("$" + v.Name), "$" + v.Name)).ToList();
		}

		private List<Variable> GetMatchingVariables(MxType type, IMicroflowAction microflowAction)
		{
			// Parameterized entity types accept any object variable, and list types with a type
			// parameter accept any list variable. All other types use CanBeUsedAs against the
			// parameter's data type.
			var variables = microflowAction.ScopeVariables;
			if (type is ParameterizedEntityType)
			{
				return variables.Where(v => v.DataType.IsObject).ToList();
			}
			else if (type is ListType && (type.GetTypeParameter() != null))
			{
				return variables.Where(v => v.DataType.IsList).ToList();
			}

			return variables.Where(v => v.DataType.CanBeUsedAs(microflowAction, type.ToDataType())).ToList();
		}

		private static IEnumerable<ParameterValueWrapper> GetRuntimeTokensExpressions(MxType parameterType)
		{
			return RuntimeTokens.GetApplicableTokens(parameterType.ToDataType()).Select(token => new ParameterValueWrapper(MicroflowExpression.FromString(RuntimeTokens.ToTokenExpression(token)), token));
		}

		private static IEnumerable<ParameterValueWrapper> GetEmptyExpression(IHasContext context, MxType parameterType)
		{
			// Yields zero or one entry, so "empty" appears only where the type can take it.
			if (DataType.Empty.CanBeUsedAs(context, parameterType.ToDataType()))
			{
				yield return new ParameterValueWrapper(MicroflowExpression.FromString("empty"), "empty");
			}
		}

		private void CollectEditAndChoiceControl(IGroup grp, string label, IMicroflowAction microflowAction, List<ParameterValueWrapper> allowedValues)
		{
			var editButtonController = new ComboBoxAndButtonEditController<ParameterValueWrapper>("Edit…", () => this.EditValue(microflowAction));
			
			var controlBuilder = grp.AddChoiceControl(label, allowedValues, v => v.Caption, editButtonController);

			// Get returns null when no wrapper equals the argument. The tooltip text is taken from
			// the argument as it is when the controls are built.
			controlBuilder
				.Get(() => allowedValues.FirstOrDefault(v => Equals(v.Value, this.ParameterValue.Argument)))
				.Set(v => this.ParameterValue.Argument = v.Value)
				.ToolTip(this.ParameterValue.Argument?.ToString());
		}

		private string GetParameterTypeText()
		{
			MxType mxType = this.ParameterType.GetMxType();
			DataType dataType = mxType.ToDataType();
			if (dataType.IsUnknown)
			{
				// An unknown data type still gives a readable caption, based only on whether the
				// type is a list.
				return mxType is ListType ? "Any list" : "Any object";
			}
			else
			{
				return dataType.ToString();
			}
		}

		private void EditValue(IMicroflowAction action)
		{
			MicroflowExpression microflowExpression = this.ParameterValue.Argument;
			ICodeActionParameter container = this.ParameterType.Container;
			// The editor can use the action's scope variables and checks the result against the
			// parameter type's CheckType.
			IMicroflowExpressionContext context = action.GetMicroflow().CreateExpressionContext(action.ScopeVariables, this.ParameterType.CheckType);
			using (var editExpressionForm = new EditExpressionForm(
				"Argument for parameter '" + container.Name + "' (" + this.GetParameterTypeText() + ")", context, microflowExpression))
			{
				// Cancelling leaves both the argument and latestCustomExpression unchanged.
				if (editExpressionForm.ShowDialog() == DialogResult.OK)
				{
					this.ParameterValue.Argument = editExpressionForm.Expression;
					this.latestCustomExpression = editExpressionForm.Expression;
				}
			}
		}

		private static ParameterValueWrapper CreateCustomExpressionWrapper(MicroflowExpression microflowExpression)
		{
			// "\r\n" is replaced first so that a Windows line break becomes one space, not two. A
			// 50-character expression keeps its first 40 characters plus "…", giving "Expression:
			// " followed by 41 characters.
			string caption = microflowExpression.ToString().Replace("\r\n", " ").Replace("\n", " ");
			if (caption.Length > 40)
			{
				caption = caption.Substring(0, 40) + "…";
			}
			return new ParameterValueWrapper(microflowExpression, "Expression: " + caption);
		}
	}
}

/*
 * Builds the property dialog for a decision element, where the user edits its caption, its error
 * handling, and either a boolean expression or a rule call with parameter mappings. The form
 * creates one condition object of each kind when it is built. Switching the decision type swaps
 * which one is attached to the element, so edits to the other are not lost. When a rule is chosen,
 * or its mappings are found out of date on show, the mappings are rebuilt from the rule's
 * parameters. Existing arguments are kept by parameter name, and an empty argument is filled with
 * the only type-compatible scope variable, if there is just one.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;

namespace Zenranix.Modeler.Microflows
{
	public class ExclusiveSplitForm : DocumentObjectForm<ExclusiveSplit>
	{
		private static readonly Eto.Drawing.Image editIcon = EtoIcons.Edit;

		/// <summary>
		/// The element's current condition if it is an expression condition, otherwise a fresh one
		/// that is not attached until the user picks the Expression type.
		/// </summary>
		private readonly ExpressionSplitCondition expressionSplitCondition;

		/// <summary>
		/// The element's current condition if it is a rule condition, otherwise a fresh detached
		/// one. OnShown and the rule branch read it even while the expression condition is active.
		/// </summary>
		private readonly RuleSplitCondition ruleSplitCondition;

		/// <summary>
		/// Inside a nanoflow the decision-type radio buttons are not offered, so the user cannot
		/// switch kinds there.
		/// </summary>
		private readonly bool insideNanoflow;

		/// <summary>
		/// Maps parameter names to types for the grid's Type column and the argument editor. A name
		/// missing from it falls back to DataType.Unknown.
		/// </summary>
		private readonly Dictionary<string, DataType> parameterTypes = new Dictionary<string, DataType>();

		public override string Title => "Decision";

		public override string HelpPageName => Element.GetHelpPageName();

		public ExclusiveSplitForm(ExclusiveSplit exclusiveSplit)
			: base(exclusiveSplit)
		{
			expressionSplitCondition = (exclusiveSplit.SplitCondition as ExpressionSplitCondition) ?? new ExpressionSplitCondition(Element);
			ruleSplitCondition = (exclusiveSplit.SplitCondition as RuleSplitCondition) ?? new RuleSplitCondition(Element);
			insideNanoflow = Element.GetMicroflow() is Nanoflow;
		}

		public override void OnShown(IUIFrameworkForm form)
		{
			RuleCall ruleCall = ruleSplitCondition.RuleCall;
			// When the stored mappings no longer match the rule's parameters, they are rebuilt and
			// the form is redrawn before the user is told.
			if (!FlowCallUtil.CheckParameters(ruleCall))
			{
				RefreshParameterMappings(ruleCall.Microflow);
				form.RebuildContents();
				Dialogs.Info("The parameter mappings have been updated because the rule was changed.");
			}
		}

		/// <summary>
		/// The new mappings are built into a separate list first, because FillNewParameterMappings
		/// reads the old mappings to carry arguments over. Clearing them first would drop those
		/// arguments. A null rule leaves the call with no mappings.
		/// </summary>
		private void RefreshParameterMappings(Rule rule)
		{
			RuleCall ruleCall = ruleSplitCondition.RuleCall;
			List<RuleCallParameterMapping> list = new List<RuleCallParameterMapping>();
			if (rule != null)
			{
				FillNewParameterMappings(rule, ruleCall, list);
			}
			ruleCall.ParameterMappings.Clear();
			foreach (RuleCallParameterMapping item in list)
			{
				ruleCall.ParameterMappings.Add(item);
			}
		}

		private void FillNewParameterMappings(Rule rule, RuleCall call, List<RuleCallParameterMapping> newParameterMappings)
		{
			foreach (IMicroflowParameter parameter in rule.GetParameters())
			{
				MicroflowExpression microflowExpression = null;
				// Matching is by parameter name, so a renamed parameter loses its argument but a
				// reordered one keeps it.
				RuleCallParameterMapping ruleCallParameterMapping = call.ParameterMappings.FirstOrDefault((RuleCallParameterMapping p) => p.ParameterId.Name == parameter.Name);
				if (ruleCallParameterMapping != null)
				{
					microflowExpression = ruleCallParameterMapping.Argument;
				}
				if (microflowExpression == null)
				{
					List<Variable> list = Element.ScopeVariables.Where((Variable scopeVar) => scopeVar.DataType.CanBeUsedAs(Element, parameter.Type)).ToList();
					// An argument is only guessed when exactly one scope variable fits the
					// parameter type. With zero or two candidates the argument stays null for the
					// user to set.
					if (list.Count == 1)
					{
						microflowExpression = MicroflowExpression.FromString("$" + list[0].Name);
					}
				}
				RuleParameterIdentifier parameterId = new RuleParameterIdentifier(rule.Identifier, parameter.Name);
				newParameterMappings.Add(new RuleCallParameterMapping(call, parameterId, microflowExpression));
			}
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			GroupBoxSpec groupBoxSpec = grp.AddGroupBox("Common");
			groupBoxSpec.AddMultilineTextBox("Caption", 3).Get(() => Element.Caption).Set(delegate(string v)
			{
				Element.Caption = v;
			})
				.MakeDefaultProperty();
			if (!insideNanoflow)
			{
				// Any condition that is not an expression condition is shown as Rule.
				groupBoxSpec.AddRadioButtonsEnum<ExclusiveSplitType>("Decision Type").Get(() => (!(Element.SplitCondition is ExpressionSplitCondition)) ? ExclusiveSplitType.Rule : ExclusiveSplitType.Expression).Set(delegate(ExclusiveSplitType t)
				{
					Element.SplitCondition = ((t != ExclusiveSplitType.Expression) ? ruleSplitCondition : expressionSplitCondition);
				});
			}
			groupBoxSpec.AddComboBoxEnum<ErrorHandlingType>("Error handling type", Element.GetAllowedErrorHandlingTypes().ToList()).Target(Target.ToolWindow).Get(() => Element.ErrorHandlingType).Set(delegate(ErrorHandlingType v)
			{
				Element.ErrorHandlingType = v;
			});
			if (Element.SplitCondition is ExpressionSplitCondition)
			{
				ExpressionWizardConfig cfg = new ExpressionWizardConfig(DataType.Boolean)
				{
					AllowConstantsAndTokens = false,
					AllowAnyEnum = true,
					OldExpression = expressionSplitCondition.Expression
				};
				grp.AddGroupBox("Expression").AddFormControl("Expression", new MicroflowExpressionEditController(showLabel: false, Element.CreateExpressionContext(), cfg).Height(360)).Get(() => expressionSplitCondition.Expression)
					.Set(delegate(MicroflowExpression expr)
					{
						expressionSplitCondition.Expression = expr;
					})
					.ShowLabel(false)
					.Resizable(true);
			}
			else
			{
				GroupBoxSpec groupBoxSpec2 = grp.AddGroupBox("Rule");
				groupBoxSpec2.AddIdentifierSelector<RuleIdentifier, Rule>(Element, "Rule", SelectRule).Get(() => ruleSplitCondition.RuleCall.RuleId).Set(SetRuleId);
				// Rebuilt on every control collection so the Type column follows the rule selected
				// at that moment.
				parameterTypes.Clear();
				Rule microflow = ruleSplitCondition.RuleCall.Microflow;
				if (microflow != null)
				{
					foreach (IMicroflowParameter parameter in microflow.GetParameters())
					{
						parameterTypes.Add(parameter.Identifier.Name, parameter.Type);
					}
				}
				groupBoxSpec2.AddGrid("Parameters", () => ruleSplitCondition.RuleCall.ParameterMappings, InitGrid, 300).Resizable(true);
			}
		}

		private SelectorResult<Rule> SelectRule(Rule current)
		{
			bool applyEntityAccess = true;
			// Only server-side microflows carry an entity-access setting, so any other flow
			// selects rules as if entity access were applied.
			if (Element.GetMicroflow() is ServerSideMicroflow serverSideMicroflow)
			{
				applyEntityAccess = serverSideMicroflow.ApplyEntityAccess;
			}
			return CommonSelectors.SelectRule(Element, current, applyEntityAccess);
		}

		private void SetRuleId(RuleIdentifier ruleId)
		{
			ruleSplitCondition.RuleCall.RuleId = ruleId;
			Rule rule = ruleId.Resolve<Rule>(Element);
			// Mappings are rebuilt for the newly chosen rule, keeping arguments whose parameter
			// names still match.
			RefreshParameterMappings(rule);
		}

		private void InitGrid(IEtoGridConfig<RuleCallParameterMapping> config)
		{
			config.AddTextColumn("Name", 50, (RuleCallParameterMapping p) => p.ParameterId.Name).Editable((RuleCallParameterMapping p) => false);
			config.AddTextColumn("Type", 50, delegate(RuleCallParameterMapping p)
			{
				DataType parameterType = parameterTypes.GetOrDefault(p.ParameterId.Name, DataType.Unknown);
				return parameterType.ToString();
			}).Editable((RuleCallParameterMapping p) => false);
			// Line breaks become spaces so that a multi-line expression stays on one grid row.
			config.AddTextColumn("Argument", 50, (RuleCallParameterMapping p) => (p.Argument == null) ? "" : p.Argument.ToString().Replace(global::System.Environment.NewLine, " "));
			config.AddToolEditButton(EditArgument, "Edit", null).Image(editIcon).Caption("Edit parameter value");
		}

		private void EditArgument(RuleCallParameterMapping mapping)
		{
			DataType parameterType = parameterTypes.GetOrDefault(mapping.ParameterId.Name, DataType.Unknown);
			using (EditExpressionForm editExpressionForm = new EditExpressionForm("Argument for parameter '" + mapping.ParameterId.Name + "' (" + parameterType.ToString() + ")", Element.CreateExpressionContext(parameterType), mapping.Argument))
			{
				// The argument is written back only on OK, so cancelling leaves it unchanged.
				if (editExpressionForm.ShowDialog() == global::System.Windows.Forms.DialogResult.OK)
				{
					mapping.Argument = editExpressionForm.Expression;
				}
			}
		}
	}
}

/*
 * Builds the form for editing one validation rule of an entity. It has a General group that picks
 * the attribute and the error message, and a Rule group whose controls depend on which kind of
 * rule is selected. The constructor prepares one candidate object per rule kind and reads the
 * current state. CollectControls then binds controls to fields and rule objects through getter and
 * setter lambdas, and OnOKPressed writes the chosen attribute and rule kind back to the rule. When
 * the entity does not allow editing rules, the controls are made read-only and the form offers
 * only Close.
 */
using System;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.RegularExpressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.DomainModels
{
	/// <summary>
	/// State is kept in two ways. The attribute and the selected rule kind stay in fields until OK,
	/// while the error message and the per-kind settings are written straight into the rule and its
	/// rule objects through the Set lambdas.
	/// </summary>
	class ValidationRuleEditor : DefaultFormSpec
	{
		private readonly List<RuleInfo> ruleCollection;
		private readonly ValidationRule rule;
		private readonly bool isEditable;
		private readonly List<IAttr> attributes;

		private IAttr attribute;
		private RuleInfo selectedRule;
		/// <summary>
		/// These flags hold the range bounds chosen with the two check boxes; OnOKPressed turns
		/// them into a RangeType.
		/// </summary>
		private bool minRangeSelected;
		private bool maxRangeSelected;

		public override string Title => "Validation Rule";

		public override int Width => 550;

		public ValidationRuleEditor(ValidationRule rule)
		{
			// There is one candidate per rule kind, in this order in the Type combo box. The
			// rule's current RuleInfo is reused for its own kind, so it sits in the list as the
			// same object and keeps its settings; the other kinds start as new objects.
			this.ruleCollection = new List<RuleInfo>
			{
				rule.RuleInfo as RequiredRuleInfo ?? new RequiredRuleInfo(rule),
				rule.RuleInfo as UniqueRuleInfo ?? new UniqueRuleInfo(rule),
				rule.RuleInfo as EqualsToRuleInfo ?? new EqualsToRuleInfo(rule),
				rule.RuleInfo as RangeRuleInfo ?? new RangeRuleInfo(rule),
				rule.RuleInfo as RegExRuleInfo ?? new RegExRuleInfo(rule),
				rule.RuleInfo as MaxLengthRuleInfo ?? new MaxLengthRuleInfo(rule)
			};

			if (rule.RuleInfo is RangeRuleInfo rangeRuleInfo)
			{
				// Between sets both flags, SmallerThanOrEqualTo sets only the max flag and
				// GreaterThanOrEqualTo sets only the min flag; for any other rule kind both stay
				// false.
				maxRangeSelected = rangeRuleInfo.TypeOfRange == RangeType.SmallerThanOrEqualTo || rangeRuleInfo.TypeOfRange == RangeType.Between;
				minRangeSelected = rangeRuleInfo.TypeOfRange == RangeType.GreaterThanOrEqualTo || rangeRuleInfo.TypeOfRange == RangeType.Between;
			}

			this.rule = rule;

			IEntity entity = rule.Container;
			this.attribute = rule.AttributeId.Resolve(rule);
			isEditable = entity.Capabilities.CanEditValidationRules;
			attributes = entity.GetAttributes(true, true, false);
			// This is the same reference as the matching entry in ruleCollection. A null RuleInfo
			// leaves no kind selected, so no kind-specific controls are added.
			selectedRule = rule.RuleInfo;
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			CollectGeneralControls(grp);
			CollectRuleControls(grp);
		}

		private void CollectGeneralControls(IGroup grp)
		{
			var general = grp.AddGroupBox("General");

			// The chosen attribute goes into the attribute field and is copied to the rule only in
			// OnOKPressed; the validation reports an error while no attribute is chosen.
			general.AddComboBox("Attribute", attributes, a => a.Name)
				.Get(() => attribute)
				.Set(v => attribute = v)
				.Validate(() => attribute != null ?
					null : Validation.FromString(ValidationType.Error, "Please select an attribute."));

			// The error message is written directly into the rule instead of waiting for OK.
			general.AddMultilineTextBox("Error message", 4)
				.Get(() => rule.ErrorMessage)
				.Set(v => rule.ErrorMessage = v);

			if (!isEditable)
			{
				general.SetChildrenEditable(false);
			}
		}

		private void CollectRuleControls(IGroup grp)
		{
			// This local named rule is the Rule group box and hides the rule field; the model rule
			// is reached as this.rule, as in OnSelectRegularExpression.
			var rule = grp.AddGroupBox("Rule");

			rule.AddComboBox("Type", ruleCollection, individualRule => individualRule.Name)
				.Get(() => selectedRule)
				.Set(v => selectedRule = v);

			// The controls added here depend on selectedRule and on the UseValue, UseMinValue and
			// UseMaxValue flags as they are when this method runs. Required and Unique have no
			// case, so they add nothing beyond the Type box.
			switch (selectedRule)
			{
				case EqualsToRuleInfo equalsToRuleInfo:
					rule.AddRadioButtonsBool("Equals", "Value", "Attribute", false, null, 0)
						.ShowLabel(false)
						.IndentControlMargin()
						.Get(() => equalsToRuleInfo.UseValue)
						.Set(v => equalsToRuleInfo.UseValue = v);

					if (equalsToRuleInfo.UseValue)
					{
						rule.AddTextBox("Equals value")
							.ShowLabel(false)
							.IndentControlMargin()
							.Get(() => equalsToRuleInfo.EqualsToValue)
							.Set(v => equalsToRuleInfo.EqualsToValue = v);
					}
					else
					{
						rule.AddComboBox("Equals attribute", attributes, a => a.Name)
							.ShowLabel(false)
							.IndentControlMargin()
							.Get(() => equalsToRuleInfo.EqualsToAttribute)
							.Set(v => equalsToRuleInfo.EqualsToAttribute = v);
					}
					break;

				case MaxLengthRuleInfo maxLenghtRuleInfo:
					// The maximum length ranges from 0 to int.MaxValue in steps of 1.
					rule.AddNumericUpDown("Maximum length", 0, int.MaxValue, 1)
						.ShowLabel(false)
						.IndentControlMargin()
						.Get(() => maxLenghtRuleInfo.MaxLength)
						.Set(v => maxLenghtRuleInfo.MaxLength = v);
					break;

				case RangeRuleInfo rangeRuleInfo:
					rule.AddCheckBox("Greater than or equal to ( >= )")
						.IndentControlMargin()
						.Get(() => minRangeSelected)
						.Set(v => minRangeSelected = v);

					// Editable receives minRangeSelected as it is when the control is built; later
					// clicks on the check box do not change that argument.
					rule.AddRadioButtonsBool("Range greater", "Value", "Attribute", false, null, 0)
						.ShowLabel(false)
						.IndentControlMargin()
						.Get(() => rangeRuleInfo.UseMinValue)
						.Set(v => rangeRuleInfo.UseMinValue = v)
						.Editable(minRangeSelected);

					if (rangeRuleInfo.UseMinValue)
					{
						rule.AddTextBox("Range greater value")
							.ShowLabel(false)
							.IndentControlMargin()
							.Get(() => rangeRuleInfo.MinValue)
							.Set(v => rangeRuleInfo.MinValue = v)
							.Editable(minRangeSelected);
					}
					else
					{
						// Only the chosen attribute's Identifier is stored, and the getter
						// resolves it back against the range rule object each time it is read.
						rule.AddComboBox("Range greater attribute", attributes, a => a.Name)
							.ShowLabel(false)
							.IndentControlMargin()
							.Get(() => rangeRuleInfo.MinAttributeId.Resolve(rangeRuleInfo))
							.Set(v => rangeRuleInfo.MinAttributeId = v.Identifier)
							.Editable(minRangeSelected);
					}

					rule.AddCheckBox("Smaller than or equal to  ( <= )")
						.IndentControlMargin()
						.Get(() => maxRangeSelected)
						.Set(v => maxRangeSelected = v);

					rule.AddRadioButtonsBool("Range smaller", "Value", "Attribute", false, null, 0)
						.ShowLabel(false)
						.IndentControlMargin()
						.Get(() => rangeRuleInfo.UseMaxValue)
						.Set(v => rangeRuleInfo.UseMaxValue = v)
						.Editable(maxRangeSelected);

					if (rangeRuleInfo.UseMaxValue)
					{
						rule.AddTextBox("Range smaller value")
							.ShowLabel(false)
							.IndentControlMargin()
							.Get(() => rangeRuleInfo.MaxValue)
							.Set(v => rangeRuleInfo.MaxValue = v)
							.Editable(maxRangeSelected);
					}
					else
					{
						rule.AddComboBox("Range smaller attribute", attributes, a => a.Name)
							.ShowLabel(false)
							.IndentControlMargin()
							.Get(() => rangeRuleInfo.MaxAttributeId.Resolve(rangeRuleInfo))
							.Set(v => rangeRuleInfo.MaxAttributeId = v.Identifier)
							.Editable(maxRangeSelected);
					}
					break;

				case RegExRuleInfo regexRule:
					// OnSelectRegularExpression is passed as the selector's callback, and the
					// resulting identifier is bound to the regex rule.
					rule.AddIdentifierSelector<RegularExpressionIdentifier, RegularExpression>(regexRule, "Regular expression", OnSelectRegularExpression)
						.ShowLabel(false)
						.IndentControlMargin()
						.Get(() => regexRule.RegularExpressionId)
						.Set(v => regexRule.RegularExpressionId = v)
						.Validate(() => regexRule.RegularExpressionId != null ?
							null : Validation.FromString(ValidationType.Error, "Please select a regular expression."));
					break;
			}

			if (!isEditable)
			{
				rule.SetChildrenEditable(false);
			}
		}

		private SelectorResult<RegularExpression> OnSelectRegularExpression(RegularExpression generalizationEntity)
		{
			// Uses the RegularExpressionId currently set on the selected rule. The argument passed
			// in is ignored.
			var re = ((RegExRuleInfo)selectedRule).RegularExpressionId.Resolve(this.rule);
			// The choice is left to the shared document selector, which is given the rule and the
			// resolved current regular expression.
			return CommonSelectors.SelectDocument(this.rule, re, true);
		}

		public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			if (!isEditable)
			{
				// A read-only form gets a single Close button in place of the default buttons.
				return new[] { new CloseButton("Close", true, false, false) };
			}
			return base.GetButtons(form);
		}

		public override bool OnOKPressed()
		{
			if (!isEditable)
			{
				// Nothing is written back here, because attribute and selectedRule are only held
				// in fields.
				return true;
			}

			// This dereferences attribute, so it relies on the Attribute validation having kept it
			// non-null.
			rule.AttributeId = attribute.Identifier;
			// The rule takes the selected candidate object; settings entered on the other
			// candidates are not kept on the rule.
			rule.RuleInfo = selectedRule;

			if (rule.RuleInfo is RangeRuleInfo rangeInfo)
			{
				// Both boxes checked give Between, only max gives SmallerThanOrEqualTo, and only
				// min or neither gives GreaterThanOrEqualTo.
				if (minRangeSelected && maxRangeSelected)
				{
					rangeInfo.TypeOfRange = RangeType.Between;
				}
				else if (maxRangeSelected)
				{
					rangeInfo.TypeOfRange = RangeType.SmallerThanOrEqualTo;
				}
				else
				{
					rangeInfo.TypeOfRange = RangeType.GreaterThanOrEqualTo;
				}
			}

			return true;
		}
	}
}

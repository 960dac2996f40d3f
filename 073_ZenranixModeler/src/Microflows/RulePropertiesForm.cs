/*
 * Defines the properties dialog for a rule, which has two groups. The return-type group holds a
 * data-type editor limited to the rule's allowed return types, and it reports an unknown type as
 * an error. The security group toggles the rule's entity-access flag. CollectControls adds the
 * groups in that order, return type first.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	public class RulePropertiesForm : DefaultFormSpec
	{
		private readonly Rule rule;

		public override string Title
		{
			get
			{
				return Description.Type(rule, false) + " properties";
			}
		}

		public RulePropertiesForm(Rule rule)
		{
			this.rule = rule;
		}

		public override void CollectControls(IGroup form, IUIFrameworkForm uiForm)
		{
			CollectDataTypeGroup(form);
			CollectSecurityGroup(form);
		}

		private void CollectDataTypeGroup(IGroup properties)
		{
			properties.AddGroupBox("Return type").AddFormControl("Data type", new DataTypeEditController(rule.GetFolderBase(), rule.GetAllowedReturnTypes())).Get(() => rule.ReturnType).Set(v => rule.ReturnType = v).Validate(() =>
			{
				// Returning null means the return type passes validation, so only an unknown type
				// produces an error.
				if (rule.ReturnType.IsUnknown)
				{
					return Validation.FromString(ValidationType.Error, "Please select a valid data type.");
				}
				return null;
			});
		}

		private void CollectSecurityGroup(IGroup properties)
		{
			properties.AddGroupBox("Security").AddRadioButtonsBool("Apply entity access", "Yes", "No", false, null, 0).Get(() => rule.ApplyEntityAccessInternal).Set(v => rule.ApplyEntityAccessInternal = v);
		}
	}
}

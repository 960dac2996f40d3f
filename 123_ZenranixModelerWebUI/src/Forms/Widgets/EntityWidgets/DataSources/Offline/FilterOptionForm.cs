/*
 * Builds the edit form for a single offline filter option. The form always shows an attribute
 * combo. Only when the stored attribute resolves does it add an operator combo, limited to the
 * operators for that attribute's type, and a value control picked by that type. Every control
 * reads and writes the option through Get/Set delegates and carries a validation callback. Value
 * checks are left to the attribute type's CheckValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Util;
namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Offline
{
	internal class FilterOptionForm : CommonForm<OfflineFilterOption>
	{
		public FilterOptionForm(OfflineFilterOption filterOption) : base(filterOption)
		{
		}
		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			// The choices are the option's allowed attribute identifiers. Each one is shown by
			// resolving it against the option and using its NameAndType, and an unresolved or
			// unfilterable choice is reported as a blocking error by ValidateAttribute.
			GroupUtil.AddComboBox<AttributeIdentifier>(grp, "Attribute", base.Element.GetAllowedAttributes(), (AttributeIdentifier a) => Zenranix.Modeler.Common.IdentifierUtil.Resolve<IAttr>(a, base.Element).NameAndType).Get(() => base.Element.AttributeId).Set(delegate(AttributeIdentifier v)
			{
				base.Element.AttributeId = v;
			}).Validate(new Func<Validation>(this.ValidateAttribute));
			// Resolved again from the stored identifier, so the operator and value controls appear
			// only when the attribute exists. With no attribute chosen, the form holds just the
			// attribute combo.
			IAttr attribute = Zenranix.Modeler.Common.IdentifierUtil.Resolve<IAttr>(base.Element.AttributeId, base.Element);
			if (attribute != null)
			{
				this.AddOperatorControls(grp, attribute.Type);
				this.AddValueControls(grp, attribute.Type);
			}
		}
		/// <summary>
		/// Returns null when valid. It gives a blocking error when the attribute does not resolve
		/// or when its type has no filter operators, which are the same two conditions
		/// OfflineFilterOption.Check reports.
		/// </summary>
		private Validation ValidateAttribute()
		{
			IAttr attribute = Zenranix.Modeler.Common.IdentifierUtil.Resolve<IAttr>(base.Element.AttributeId, base.Element);
			if (attribute == null)
			{
				return Validation.BlockingError("No valid attribute selected.");
			}
			if (!OfflineFilterOperatorsByType.GetOperatorsFor(attribute.Type).Any<OfflineFilterOperator>())
			{
				return Validation.BlockingError("Attributes of type " + attribute.Type + " cannot be used for filtering.");
			}
			return null;
		}
		private void AddOperatorControls(IGroup grp, IAttributeType attributeType)
		{
			// Materialized once so the combo and the validation lambda share the same set.
			// Validation passes only while the stored operator is one of these.
			OfflineFilterOperator[] operators = OfflineFilterOperatorsByType.GetOperatorsFor(attributeType).ToArray<OfflineFilterOperator>();
			GroupUtil.AddComboBox<OfflineFilterOperator>(grp, "Operator", operators, new Func<OfflineFilterOperator, string>(EnumUtil.GetCaption<OfflineFilterOperator>)).Get(() => base.Element.Operator).Set(delegate(OfflineFilterOperator v)
			{
				base.Element.Operator = v;
			}).Validate(() => Validation.BlockingError(operators.Contains(base.Element.Operator), "No operator selected."));
		}
		private void AddValueControls(IGroup group, IAttributeType attributeType)
		{
			// The branches are tried in order: boolean, date-time, enumeration, and otherwise a
			// plain text box. The cast is done up front for the enumeration branch.
			EnumerationAttributeType enumerationAttributeType = attributeType as EnumerationAttributeType;
			if (attributeType is BooleanAttributeType)
			{
				// Boolean values are stored as the literal strings "true" or "false".
				GroupUtil.AddComboBox<string>(group, "Value", new string[]
				{
					"true",
					"false"
				}, (string b) => b).Get(() => base.Element.Value).Set(delegate(string v)
				{
					base.Element.Value = v;
				}).Validate(new Func<Validation>(this.ValidateValue));
				return;
			}
			if (attributeType is DateTimeAttributeType)
			{
				// The only listed choice is the current-date-time token, and the value is kept as
				// a string like every other type.
				GroupUtil.AddComboBoxString(group, "Value", new string[]
				{
					"[%CurrentDateTime%]"
				}, true).Get(() => base.Element.Value).Set(delegate(string v)
				{
					base.Element.Value = v;
				}).Validate(new Func<Validation>(this.ValidateValue));
				return;
			}
			if (enumerationAttributeType != null)
			{
				IEnumeration enumeration = Zenranix.Modeler.Common.IdentifierUtil.Resolve<IEnumeration>(enumerationAttributeType.EnumerationId, base.Element);
				if (enumeration == null)
				{
					// When the enumeration id no longer resolves, a label replaces the value
					// control, so the value cannot be edited from this form.
					GroupUtil.AddLabel(group, string.Format("The enumeration '{0}' no longer exists.", enumerationAttributeType.EnumerationId), 0).IndentControlMargin();
				}
				else
				{
					// A null entry is put first to stand for no value. It is shown as "(empty)"
					// and stored as an empty string, while a real entry is stored by its Name and
					// read back through FindValue.
					IEnumerable<Enumerations.IEnumerationValue> source = enumeration.Values.Prepend<Enumerations.IEnumerationValue>(null);
					GroupUtil.AddComboBox<Enumerations.IEnumerationValue>(group, "Value", source, (Enumerations.IEnumerationValue enumValue) => (enumValue == null) ? "(empty)" : enumValue.Caption).Get(() => enumeration.FindValue(base.Element.Value)).Set(delegate(Enumerations.IEnumerationValue v)
					{
						base.Element.Value = ((v == null) ? "" : v.Name);
					}).Validate(new Func<Validation>(this.ValidateValue));
				}
			}
			else
			{
				// Any other attribute type gets free text stored as is.
				GroupUtil.AddTextBox(group, "Value", default(int?)).Get(() => base.Element.Value).Set(delegate(string v)
				{
					base.Element.Value = v;
				}).Validate(new Func<Validation>(this.ValidateValue));
			}
		}
		/// <summary>
		/// Unlike the attribute and operator checks, a bad value yields a plain Error rather than a
		/// BlockingError, carrying the type's own error message.
		/// </summary>
		private Validation ValidateValue()
		{
			Result result = Zenranix.Modeler.Common.IdentifierUtil.Resolve<IAttr>(base.Element.AttributeId, base.Element).Type.CheckValue(base.Element.Value);
			if (!result.Successful)
			{
				return new Validation(ValidationType.Error, result.ErrorMessage);
			}
			return null;
		}
	}
}

/*
 * Builds the property-form controls for choosing and configuring an attribute's type.
 * CollectControls always adds a type combo box and the current type's description. It then adds
 * extra controls only for DateTime, Enumeration or String types, chosen from attribute.Type at the
 * time of the call. Picking a new type runs ChangeType, which replaces attribute.Type and raises
 * TypeChanged, so a subscriber can collect the controls again for the new type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	internal class AttributeTypeFormPart
	{
		private readonly Attr attribute;

		/// <summary>
		/// Types offered in the combo box, in this order.
		/// </summary>
		private static readonly List<Type> allowedTypes = new List<Type>
			{
				typeof(AutoNumberAttributeType),
				typeof(BinaryAttributeType),
				typeof(BooleanAttributeType),
				typeof(DateTimeAttributeType),
				typeof(DecimalAttributeType),
				typeof(EnumerationAttributeType),
				typeof(HashedStringAttributeType),
				typeof(IntegerAttributeType),
				typeof(LongAttributeType),
				typeof(StringAttributeType),
			};

		public event Action TypeChanged;

		public AttributeTypeFormPart(Attr attribute)
		{
			this.attribute = attribute;
		}

		public void CollectControls(IGroup grp)
		{
			// Passes a copy, so the combo box never holds the static list itself.
			var types = allowedTypes.ToList();

			var typeSpec = grp.AddComboBox("Type", types, t => Description.Type(t))
				.Get(() => attribute.Type.GetType())
				.Set(ChangeType)
				.Editable(attribute.Capabilities.CanEdit)
				.DefaultValue(typeof(StringAttributeType));

			grp.AddLabel(attribute.Type.Description).IndentControlMargin();

			// The checks run DateTime, then Enumeration, then String. The first match adds its
			// controls and returns, and any other type gets no extra controls.
			var dateTimeAttributeType = attribute.Type as DateTimeAttributeType;

			if (dateTimeAttributeType != null)
			{
				CollectDateTimeTypeControls(grp, dateTimeAttributeType);
				return;
			}

			var enumerationAttributeType = attribute.Type as EnumerationAttributeType;

			if (enumerationAttributeType != null)
			{
				CollectEnumTypeControls(grp, enumerationAttributeType);
				return;
			}

			var stringAttributeType = attribute.Type as StringAttributeType;

			if (stringAttributeType != null)
			{
				CollectStringTypeControls(grp, stringAttributeType);
			}
		}

		private void CollectDateTimeTypeControls(IGroup properties, DateTimeAttributeType type)
		{
			properties.AddRadioButtonsBool("Localize", "Yes", "No")
				.Get(() =>type.LocalizeDate)
				.Set(v => type.LocalizeDate = v)
				.Editable(attribute.Capabilities.CanEdit)
				.DefaultValue(true);
		}

		private void CollectEnumTypeControls(IGroup properties, EnumerationAttributeType type)
		{
			properties
				.AddIdentifierSelector<EnumerationIdentifier, Enumeration>(attribute.Type, "Enumeration", SelectEnumeration)
				.Get(() => type.EnumerationId)
				.Set(v => type.EnumerationId = v)
				.Editable(attribute.Capabilities.CanEdit)
				.Validate(() => ValidateEnumeration(type));

			IEnumeration enumeration = attribute.GetProject().Resolve<IEnumeration>(type.EnumerationId);

			// The values text is read once here and is empty when the id does not resolve. The
			// text box has no setter, so it only shows this snapshot.
			string valuesText = (enumeration == null) ? "" : enumeration.ValuesString;

			properties
				.AddTextBox("Enumeration values")
				.Get(() => valuesText)
				.Editable(attribute.Capabilities.CanEdit);
		}

		private SelectorResult<Enumeration> SelectEnumeration(Enumeration enumeration)
		{
			return CommonSelectors.SelectDocument(attribute.Type, enumeration, false, null, null, ModuleCategory.SystemAndAppStoreAndUser);
		}

		private Validation ValidateEnumeration(EnumerationAttributeType type)
		{
			IEnumeration enumeration = attribute.GetProject().Resolve<IEnumeration>(type.EnumerationId);
			// Returns an error when the stored id does not resolve to an enumeration in the
			// project, and null otherwise.
			return enumeration == null ? Validation.FromString(ValidationType.Error, "Select a valid enumeration.") : null;
		}

		private void CollectStringTypeControls(IGroup properties, StringAttributeType type)
		{
			properties
				.AddRadioButtonsBool("Length", "Limited", "Unlimited")
				.Get(() => type.Length != 0)
				.Set(v => type.Length = v ? 200 : 0)
				.Editable(attribute.Capabilities.CanEdit)
				.DefaultValue(true);

			// The max-length control, ranging from 1 to 10000, appears only while the length is
			// limited.
			if (type.Length != 0)
			{
				properties
					.AddNumericUpDown("Max length", 1, 10000)
					.Get(() => type.Length)
					.Set(v => type.Length = v)
					.DefaultValue(200)
					.Editable(attribute.Capabilities.CanEdit)
					.Width(120);
			}
		}

		private void ChangeType(Type newType)
		{
			if(newType == typeof(EnumerationAttributeType))
			{
				// The selector starts with no enumeration. If none is chosen, attribute.Type stays
				// unchanged, but TypeChanged is still raised below.
				var selectedEnumeration = SelectEnumeration(null);

				if (selectedEnumeration.HasValue)
				{
					attribute.Type = new EnumerationAttributeType(attribute, selectedEnumeration.Value.Identifier);
				}
			}
			else
			{
				// Every other type is built reflectively, with the attribute as the only
				// constructor argument, looked up by the IAttr parameter type.
				attribute.Type = (IAttributeType)TypeUtil.InvokeConstructor(newType, new Type[] { typeof(IAttr) }, new object[] { attribute });
			}

			TypeChanged?.Invoke();
		}
	}
}

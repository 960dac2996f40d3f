/*
 * Edits one attribute, either as a dialog or inside a property grid, by building "Common", "Type"
 * and "Value" groups of bound controls. The form keeps both a stored value and a calculated value
 * object for the attribute. Switching between them only changes which object Element.Value
 * references, so whatever was entered in the other one is kept. The type form part raises
 * TypeChanged, and the form then falls back to the stored value when the new type cannot be
 * calculated. The typed name is buffered and applied only in OnOKPressed, after a trial rename.
 * When the attribute is not editable, every control is read-only and a single Close button
 * replaces the usual buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	public class AttributeForm : DocumentObjectForm<Attr>
	{
		private readonly bool isNew;
		private readonly bool isPropertyGrid;
		/// <summary>
		/// The Name text box reads and writes this field, not Element.Name. The element is renamed
		/// only in OnOKPressed.
		/// </summary>
		private string uiName;
		private readonly StoredValue storedValue;
		private readonly CalculatedValue calculatedValue;
		// If editable is false the form will be read only (for cross model associations).
		private readonly bool editable;
		private readonly AttributeTypeFormPart attributeTypeFormPart;

		public AttributeForm(Attr attr, bool isNew, bool isPropertyGrid)
		  : base(attr)
		{
			
			this.isNew = isNew;
			this.isPropertyGrid = isPropertyGrid;
			uiName = attr.Name;
			// Reuses the attribute's existing stored value if it has one. Otherwise a new one is
			// seeded with the type's default, so choosing "Stored" always has a value ready.
			storedValue = attr.Value as StoredValue ?? new StoredValue(attr, attr.Type.GetDefaultDefaultValue());
			// Same pattern for the calculated value, which starts with no microflow.
			calculatedValue = attr.Value as CalculatedValue ?? new CalculatedValue(attr, null);
		    editable = attr.Editable;
			attributeTypeFormPart = new AttributeTypeFormPart(attr);
            attributeTypeFormPart.TypeChanged += AttributeTypeFormPartOnTypeChanged;
		}

		private void AttributeTypeFormPartOnTypeChanged()
		{
            // Only an unsupported type forces the stored value. If the new type can still be
            // calculated, the current choice is left alone.
            if (!CalculatedValue.SupportsType(Element.Type))
            {
                Element.Value = storedValue;
			}
        }

		public override string Title
		{
			get
			{
				if (isNew)
					return "Add Attribute";
				else
					return "Edit Attribute";
			}
		}

        public override IEnumerable<FormButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            // A read-only form offers only one Close button, built as a CancelButton, instead of
            // the base buttons.
            if (!editable)
                return ObjectUtil.Singleton<CancelButton>(new CancelButton("Close", true, false));
            return base.GetButtons(form);
        }

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			GroupBoxSpec commonGroup = GroupUtil.AddGroupBox(grp, "Common");
			GroupUtil.AddTextBox(commonGroup, "Name")
				.Get(() => uiName)
				.Set(v => uiName = v)
                .Editable(editable)
				.MakeDefaultProperty();
			GroupUtil.AddMultilineTextBox(commonGroup, "Documentation")
				.Get(() => Element.Documentation)
                .Set(v => Element.Documentation = v)
                .Editable(editable);

			attributeTypeFormPart.CollectControls(GroupUtil.AddGroupBox(grp, "Type"));

			CollectValueControls(GroupUtil.AddGroupBox(grp, "Value"));
		}

		private void CollectValueControls(IGroup properties)
		{
			// The property grid has no Calculated/Stored radio buttons. There, picking or clearing
			// a microflow switches the value instead.
			if (!isPropertyGrid)
			{
                // When the type cannot be calculated, a single true entry is passed as the
                // disabled items. Otherwise the list is empty.
                IEnumerable<bool> disabledItems = CalculatedValue.SupportsType(Element.Type)
                                                      ? Enumerable.Empty<bool>()
													  : ObjectUtil.Singleton<bool>(true);
				// The getter is true when the current value is a CalculatedValue. The setter
				// points Element.Value at one of the two objects this form keeps.
				GroupUtil.AddRadioButtonsBool(properties, "Value", "Calculated", "Stored", false, 0, disabledItems)
					.Get(() => Element.Value is CalculatedValue)
                    .Set(v => Element.Value = v ? (ValueType)calculatedValue : (ValueType)storedValue)
                    .Editable(editable);
			}

			CollectStoredValueControls(properties);
			CollectCalculatedValueControls(properties);
		}

		private void CollectStoredValueControls (IGroup properties)
		{
			// This is a reference check: the stored-value controls appear only while the element
			// points at this form's storedValue object.
			if (Element.Value != storedValue)
				return;

			// Boolean defaults are kept as the strings "true" and "false". Any other string shows
			// as False.
			if (Element.Type is BooleanAttributeType)
				GroupUtil.AddRadioButtonsBool(properties, "Default value", "True", "False", false, 0, null)
					.Get(() => storedValue.DefaultValue == "true")
                    .Set(b => storedValue.DefaultValue = b ? "true" : "false")
                    .Editable(editable);
			else if (Element.Type is DateTimeAttributeType)
			{
				// Date/time default choices are an empty default or the current-date-time token.
				// The choice is checked by ValidateDefaultValue.
				List<string> list = new List<string>
				{
					"",
					"[%CurrentDateTime%]"
				};

				GroupUtil.AddComboBoxString(properties, "Default value", list, true)
					.Get(() => storedValue.DefaultValue)
                    .Set(v => storedValue.DefaultValue = v)
					.Validate(ValidateDefaultValue)
                    .Editable(editable);
			}
			else if (Element.Type is EnumerationAttributeType)
			{
				// The empty key comes first, so "no default" can be chosen. Each enumeration value
				// is keyed by its ToString() and shown by its Name, and duplicate keys are
				// skipped. If the enumeration cannot be resolved, only the empty entry is offered.
				KeyValueList<string> names = new KeyValueList<string>();
				names.Add("", "");
				EnumerationAttributeType attrType = (EnumerationAttributeType) Element.Type;
				IEnumeration ent = Element.GetProject().Resolve(attrType.EnumerationId);
				if (ent != null)
				{
					foreach (var evalue in ent.Values)
					{
						string id = evalue.ToString();
						if (!names.Keys.Contains(id))
						{
							names.Add(id, evalue.Name);
						}
					}
				}

				GroupUtil.AddComboBox(properties, "Default value", names.Values, names.FindKey)
					.Get(() => storedValue.DefaultValue)
                    .Set(v => storedValue.DefaultValue = v)
                    .Editable(editable && names.Count > 0);
			}
			else if (Element.Type is StringAttributeType)
				GroupUtil.AddMultilineTextBox(properties, "Default value", 4, ((StringAttributeType) Element.Type).Length)
					.Get(() => storedValue.DefaultValue)
                    .Set(v => storedValue.DefaultValue = v)
                    .Editable(editable);
			else if (Element.Type is NumericAttributeTypeBase || Element.Type is HashedStringAttributeType)
				GroupUtil.AddTextBox(properties, "Default value")
					.Get(() => storedValue.DefaultValue)
                    .Set(v => storedValue.DefaultValue = v)
                    .Editable(editable);
		}

		private Validation ValidateDefaultValue()
		{
			// Returning null means the value is valid. Otherwise the type's own error message is
			// shown as an error.
			Result result = Element.Type.CheckValue(storedValue.DefaultValue);
			if (result.Successful)
				return null;
			return new Validation(ValidationType.Error, result.ErrorMessage);
		}

		private void CollectCalculatedValueControls(IGroup properties)
		{
			// Outside the property grid, these controls appear only when the value is calculated.
			// In the grid, the microflow selector is always shown, and "Pass entity" only when the
			// value is calculated.
			bool currentValueIsCalculated = Element.Value == calculatedValue;
			if (isPropertyGrid == false && currentValueIsCalculated == false)
				return;

			if (currentValueIsCalculated)
				GroupUtil.AddRadioButtonsBool(properties, "Pass entity", "Yes", "No", false, 0, null)
					.Get(() => calculatedValue.PassEntity)
                    .Set(v => calculatedValue.PassEntity = v)
                    .Editable(editable);

			if (isPropertyGrid)
				properties.AddIdentifierSelector(Element, "Microflow", SelectMicroflow).Get(() => calculatedValue.MicroflowId).Set(v =>
				                                                                                                     {
				                                                                                                     	calculatedValue.MicroflowId = v;
                                                                                                        // In the grid, choosing a microflow makes the value
                                                                                                        // calculated, and clearing it (null) switches back
                                                                                                        // to the stored value.
                                                                                                        Element.Value = v != null ? (ValueType)calculatedValue : (ValueType)storedValue;
				                                                                                                     })
                                                                                                     .Editable(editable);
			else
				properties.AddIdentifierSelector(Element, "Microflow", SelectMicroflow).Get(() => calculatedValue.MicroflowId).Set(v => calculatedValue.MicroflowId = v)
					.Validate(ValidateMicroflow).Editable(editable);
		}

        private Option<IMicroflow> SelectMicroflow(IMicroflow currentMicroflow)
        {
            // The microflow choices are filtered by the calculated value's parameters and return
            // type, within the domain model category.
            return CommonSelectors.SelectMicroflow(Element, currentMicroflow, calculatedValue.GetParameters(), calculatedValue.GetReturnType(), ModuleCategory.DomainModel);
        }

		private Validation ValidateMicroflow()
		{
			// A missing microflow is an error only while the calculated value is selected.
			if (Element.Value == calculatedValue && (Identifier)calculatedValue.MicroflowId == null)
				return new Validation(ValidationType.Error, "Please select a microflow.");
			return null;
		}

		public override bool OnOKPressed()
		{
            if (!editable)
                return true;
			// For example, "  Price " becomes "Price". The trial rename uses RejectFailure, so an
			// invalid name returns false and the dialog stays open.
			string text = uiName.Trim();
			// this rename currently serves no purpose, besides giving an early warning of name failure
			if (!Element.Rename(ActionMode.Undoable | ActionMode.RejectFailure, text))
				return false;
			// A new attribute gets its name by direct assignment. An existing one is renamed as an
			// undoable action.
			if (isNew)
				Element.Name = text;
			else
				Element.Rename(ActionMode.Undoable, text);
			return base.OnOKPressed();
		}
	}
}

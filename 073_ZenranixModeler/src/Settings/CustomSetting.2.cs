/*
 * Defines a free-form name and value pair stored in a configuration, with both strings undo-aware
 * and starting empty, together with an edit form. The form binds two text boxes to the properties
 * and validates them. The name must be non-empty and unique among the container's custom settings,
 * and the value must be non-empty. Each failure is reported as a blocking error.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
	[ModelClass("Settings", "CustomSetting", SdkName = "Settings$CustomSetting")]
	public sealed class CustomSetting : DocumentObject<IConfiguration>, INamedDocumentObject
	{
		public const string DEFAULT_NAME = "";
		public const string DEFAULT_VALUE = "";

		readonly UndoAware<string> _name;
		readonly UndoAware<string> _value;

		public CustomSetting(IConfiguration container) : base(container)
		{
			_name = new UndoAware<string>(this, DEFAULT_NAME);
			_value = new UndoAware<string>(this, DEFAULT_VALUE);
		}

		[ModelProperty("Name", RetentionType.Element, SdkName = "name")]
		public string Name
		{
			get { return _name.Value; }
			set { _name.Value = value; }
		}

		[ModelProperty("Value", RetentionType.Element, SdkName = "value")]
		public string Value
		{
			get { return _value.Value; }
			set { _value.Value = value; }
		}

		public override string GetHelpPageName()
		{
			return "configuration";
		}
	}

	public class CustomSettingForm : OldDocumentObjectForm<CustomSetting>
	{
		public CustomSettingForm(CustomSetting customSetting) : base(customSetting) { }

		public override void CollectControls(FormSpec form)
		{
			form.ControlMargin = 64;
			form.AddTextBox("Name")
				.Get(() => Element.Name)
				.Set(v => Element.Name = v)
				.Validate(ValidateName);
			form.AddTextBox("Value")
				.Get(() => Element.Value)
				.Set(v => Element.Value = v)
				.Validate(ValidateValue);
		}

		/// <summary>
		/// Returns null when the name passes; the element itself is excluded from the uniqueness
		/// test, and == compares case-sensitively, so "Port" and "port" count as different names.
		/// </summary>
		internal Validation ValidateName()
		{
			if (string.IsNullOrEmpty(Element.Name))
				return Validation.BlockingError(Resources.CustomSettingNameErrorMessage);
			if (Element.Container.CustomSettings.Any(c => c != Element && c.Name == Element.Name))
				return Validation.BlockingError(Resources.CustomSettingExistingNameErrorMessage);
			return null;
		}

		internal Validation ValidateValue()
		{
			// The non-empty test goes to the BlockingError overload that takes a condition
			// together with the message.
			return Validation.BlockingError(!string.IsNullOrEmpty(Element.Value), Resources.CustomSettingValueErrorMessage);
		}
	}
}

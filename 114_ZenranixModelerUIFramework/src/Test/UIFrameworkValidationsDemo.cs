/*
 * Demo form that shows validation on several control kinds: required text boxes, a checkbox, radio
 * buttons, combo boxes on tab pages and numeric up-downs, each bound to a private property through
 * Get, Set and Validate. A Validate lambda returns a BlockingError or Warning to flag the value
 * and null to accept it. With the starting values every check fails, so the form opens with all of
 * them flagged.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Test
{
	class UIFrameworkValidationsDemo : DefaultFormSpec
	{
		/// <summary>
		/// Both start at 7, which is odd, so the first control begins with a blocking error and the
		/// second with only a warning.
		/// </summary>
		private int ValidationNumericUpDown1 { get; set; } = 7;
		private int ValidationNumericUpDown2 { get; set; } = 7;

		private string ValidationLeftText { get; set; }
		private string ValidationRightText { get; set; }
		private bool ValidationCheckBox { get; set; }
		private string ValidationRadio { get; set; }
		private string ValidationCombo1 { get; set; }
		private string ValidationCombo2 { get; set; }

		public override string Title => Localizations.NotI18n("UIFramework Validations Demo");

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			// Two auto-expanding columns hold the left and right text boxes, separated by spacing.
			TableSpec table = grp.AddTable(0);
			table.AddColumn(ColumnWidth.AutoExpand)
				.AddTextBox(Localizations.NotI18n("Required left text"), required: true)
				.Get(() => ValidationLeftText)
				.Set(v => ValidationLeftText = v)
				.Validate(() => string.IsNullOrEmpty(ValidationLeftText) ? Validation.BlockingError(Localizations.NotI18n("Please give me the left text")) : null);

			table.AddSpacing();
			
			table.AddColumn(ColumnWidth.AutoExpand)
				.AddTextBox(Localizations.NotI18n("Required right text"), required: true)
				.Get(() => ValidationRightText)
				.Set(v => ValidationRightText = v)
				.Validate(() => string.IsNullOrEmpty(ValidationRightText) ? Validation.BlockingError(Localizations.NotI18n("Please give me the right text")) : null);
			
			// Bound to the same ValidationRightText as the right text box, so typing in one
			// changes the value both show and both validate.
			grp.AddMultilineTextBox(Localizations.NotI18n("Required multiline text"), rows: 4)
				.Get(() => ValidationRightText)
				.Set(v => ValidationRightText = v)
				.Validate(() => string.IsNullOrEmpty(ValidationRightText) ? Validation.BlockingError(Localizations.NotI18n("Please give me the right text")) : null);

			grp.AddCheckBox(Localizations.NotI18n("CheckBox validation"))
				.Get(() => ValidationCheckBox)
				.Set(v => ValidationCheckBox = v)
				.Validate(() => !ValidationCheckBox ? Validation.BlockingError(Localizations.NotI18n("Please check the box")) : null);
			
			// The radio value starts null, so this fails until Orange is picked.
			grp.AddRadioButtons(Localizations.NotI18n("Radio validation"), new[] { "Red", "Orange", "Blue" }, s => (LocalizableString)s, false)
				.Get(() => ValidationRadio)
				.Set(v => ValidationRadio = v)
				.Validate(() => ValidationRadio != "Orange" ? Validation.BlockingError(Localizations.NotI18n("Please select Orange. (I know, right!)")) : null);
			
			TabControlSpec tabControl = grp.AddTabControl();
			
			// Each tab page holds one group box. The combo boxes share the same three options and
			// differ only in the last argument, false here and true below.
			GroupBoxSpec grp2 = tabControl.AddTabPage(Localizations.NotI18n("ComboBox validation"), false).AddGroupBox(Localizations.NotI18n("ComboBox validation"));
			List<string> options = ListUtil.New(new[] { "Yes", "No", "Maybe" });

			grp2.AddComboBoxString(Localizations.NotI18n("Default settings"), options, false)
				.Get(() => ValidationCombo1)
				.Set(v => ValidationCombo1 = v)
				.Validate(() => string.IsNullOrEmpty(ValidationCombo1) ? Validation.BlockingError(Localizations.NotI18n("Please select an option")) : null);
			
			grp2.AddComboBoxString(Localizations.NotI18n("Allow typing"), options, true)
				.Get(() => ValidationCombo2)
				.Set(v => ValidationCombo2 = v)
				.Validate(() => string.IsNullOrEmpty(ValidationCombo2) ? Validation.BlockingError(Localizations.NotI18n("Please select an option")) : null);
			
			GroupBoxSpec grp3 = tabControl.AddTabPage(Localizations.NotI18n("NumericUpDown validation"), false).AddGroupBox(Localizations.NotI18n("NumericUpDown validation"));

			// Even check: for the start value 7, 7 % 2 is 1, giving a blocking error.
			grp3.AddNumericUpDown(Localizations.NotI18n("Min=1, max=10, inc=2"), 1, 10, 2)
                .Get(() => ValidationNumericUpDown1)
                .Set(v => ValidationNumericUpDown1 = v)
                .Validate(() => ValidationNumericUpDown1 % 2 != 0 ? Validation.BlockingError(Localizations.NotI18n("Please select an even number")) : null);
            
			// Same rule, but it gives a Warning instead of a BlockingError.
			grp3.AddNumericUpDown(Localizations.NotI18n("Only warning"), 1, 10, 2)
                .Get(() => ValidationNumericUpDown2)
                .Set(v => ValidationNumericUpDown2 = v)
                .Validate(() => ValidationNumericUpDown2 % 2 != 0 ? Validation.Warning(Localizations.NotI18n("Please select an even number")) : null);
		}
	}
}

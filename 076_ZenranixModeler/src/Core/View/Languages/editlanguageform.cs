/*
 * Edits a language's completeness check and its three custom date, time and date-time formats. The
 * constructor copies these settings from the language into private fields, and every control reads
 * and writes only those fields. OnOKPressed trims the format strings and writes everything back
 * before handing over to the base class, so the language is changed only on OK. Each format gets
 * an editable text box with an Edit button that opens EditCustomDateFormatForm on the same field.
 * Below it sits a read-only example that falls back to the language default when the custom
 * pattern yields no example.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.Core.View.Languages
{
    public class EditLanguageForm : DocumentObjectForm<Language>
    {
        private readonly IDialogManager dialogManager;
        private bool checkCompleteness;
        private string customDateFormat;
        private string customTimeFormat;
        private string customDateTimeFormat;

        public override string Title => "Edit Language";

        public EditLanguageForm(Language language, IDialogManager dialogManager) : base(language)
        {
            this.dialogManager = dialogManager;
            checkCompleteness = language.CheckCompleteness;
            customDateFormat = language.CustomDateFormat;
            customTimeFormat = language.CustomTimeFormat;
            customDateTimeFormat = language.CustomDateTimeFormat;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var group = grp.AddGroupBox("Language");

            group.AddTextBox("Description").Get(() => Element.DescriptionAndDefault);
            group.AddTextBox("Code").Get(() => Element.Code);
            var checkGroup = grp.AddGroupBox("Check");
            checkGroup.AddLabel("Checking a language for completeness means that errors and warnings will be given for empty texts. Note that the default language is always checked " +
                "and that missing texts in other languages will fall back on the default language.");
            // The default language is shown as checked and locked. Its field keeps the copied
            // value, so OK writes the original flag back for it.
            checkGroup.AddCheckBox("Check completeness")
                .Get(() => checkCompleteness || Element.IsDefault)
                .Set(v => checkCompleteness = v)
                .Editable(!Element.IsDefault);

            var groupDefaultDateFormat = grp.AddGroupBox("Custom date and time formatting");

            groupDefaultDateFormat.AddLabel("If you enter custom date and time formatting here this will override the default formatting for this language. For specific elements" +
                                                 " like a data grid column you can in turn override these settings by specifying a custom date format there. Leave the text boxes" +
                                                 " empty to use default formatting.");

            this.CreateDateTimeFormatTextBox(groupDefaultDateFormat, "Date format example", DefaultDateFormatType.Date,
                () => customDateFormat, v => customDateFormat = v);
            this.CreateDateTimeFormatTextBox(groupDefaultDateFormat, "Time format example", DefaultDateFormatType.Time,
                () => customTimeFormat, v => customTimeFormat = v);
            this.CreateDateTimeFormatTextBox(groupDefaultDateFormat, "Date and time format example", DefaultDateFormatType.DateTime,
                () => customDateTimeFormat, v => customDateTimeFormat = v);
        }

        /// <summary>
        /// Builds the two rows for one format: a text box with an Edit button bound to the getter
        /// and setter, then a read-only example box without a label beneath it.
        /// </summary>
        private void CreateDateTimeFormatTextBox(IGroup group, LocalizableString caption,
            DefaultDateFormatType dateFormatType, Func<string> getter, Action<string> setter)
        {
            group.AddTextBoxAndButton(caption, "Edit...", () => this.ShowEditCustomDateFormatForm(getter, setter))
                .Get(getter).Set(setter);
            group.AddTextBox(caption).ShowLabel(false).IndentControlMargin().Editable(false)
                .Get(() => this.GetDateExample(dateFormatType, getter));
        }

        /// <summary>
        /// The nested dialog writes straight into this form's field through the setter, so the
        /// value read beforehand is restored when the dialog reports no changes. For example, a
        /// pattern "dd" edited to "dd MM" and then abandoned goes back to "dd".
        /// </summary>
        private void ShowEditCustomDateFormatForm(Func<string> getter, Action<string> setter)
        {
            var current = getter();
            var customFormatForm =
                new EditCustomDateFormatForm(getter, setter, Element, allowEmptyPattern: true);
            var changesMade =
                this.dialogManager.ShowEtoDialogInTransaction(customFormatForm, Element, "edit custom date format");
            if (!changesMade)
            {
                setter(current);
            }
        }

        /// <summary>
        /// Shows the custom pattern's example when it is non-empty, and otherwise the language's
        /// default example for this date, time or date-time type.
        /// </summary>
        private string GetDateExample(DefaultDateFormatType dateFormatType, Func<string> getter)
        {
            var customDateFormatExample = DateTimeFormatHelper.GetDateExample(getter(), Element, true);
            return customDateFormatExample != ""
                ? customDateFormatExample
                : DateTimeFormatHelper.GetDefaultDateExample(dateFormatType, Element);
        }

        public override bool OnOKPressed()
        {
            Element.CheckCompleteness = checkCompleteness;
            // Trimming keeps surrounding spaces out of the stored pattern; for example, " yyyy MM
            // " is saved as "yyyy MM".
            Element.CustomDateFormat = customDateFormat.Trim();
            Element.CustomTimeFormat = customTimeFormat.Trim();
            Element.CustomDateTimeFormat = customDateTimeFormat.Trim();
            return base.OnOKPressed();
        }
    }
}

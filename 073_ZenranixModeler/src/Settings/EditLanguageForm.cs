/*
 * Edits a Language's completeness check and its three custom date and time patterns. The
 * constructor copies these values into fields, the controls change only those fields, and
 * BeforeCommit writes them back, trimmed, onto the element. Each pattern gets a text box with an
 * Edit... button that opens EditCustomDateFormatForm, plus an example box that falls back to the
 * culture's default format when the pattern is empty.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    public class EditLanguageForm : OldDocumentObjectForm<Language>
    {
        /// <summary>
        /// Working copies; changes reach the Language only in BeforeCommit.
        /// </summary>
        private bool checkCompleteness;
        private string customDateFormat;
        private string customTimeFormat;
        private string customDateTimeFormat;

        public EditLanguageForm(Language language)
            : base(language)
        {
            checkCompleteness = language.CheckCompleteness;
            customDateFormat = language.CustomDateFormat;
            customTimeFormat = language.CustomTimeFormat;
            customDateTimeFormat = language.CustomDateTimeFormat;
        }

        public override void CollectControls(FormSpec form)
        {
            GroupBoxSpec languageGroup = form.AddGroupBox("Language");
            languageGroup.AddTextBox("Description").Get(() => Element.DescriptionAndDefault);
            languageGroup.AddTextBox("Code").Get(() => Element.Code);

            GroupBoxSpec checkGroup = form.AddGroupBox("Check");
            checkGroup.AddLabel(
                "Checking a language for completeness means that errors and warnings will be given for empty texts. "
                + "Note that the default language is always checked and that missing texts in other languages will fall back on the default language.");
            // The default language is always shown as checked and cannot be toggled, but the field
            // is not forced to true, so the commit writes back whatever it held.
            checkGroup.AddCheckBox("Check completeness")
                .Get(() => checkCompleteness || Element.IsDefault)
                .Set(v => checkCompleteness = v)
                .Editable(!Element.IsDefault);

            var customDateAndTimeFormattingGroup = form.AddGroupBox("Custom date and time formatting");
            customDateAndTimeFormattingGroup.AddLabel(
                "If you enter custom date and time formatting here this will override the default formatting for this language. " +
                "For specific elements like a data grid column you can in turn override these settings by specifying a custom date format there. " +
                "Leave the text boxes empty to use default formatting.");
            CreateDateTimeFormatTextBox(customDateAndTimeFormattingGroup, "Date format", DefaultDateFormatType.Date, () => customDateFormat, v => customDateFormat = v);
            CreateDateTimeFormatTextBox(customDateAndTimeFormattingGroup, "Time format", DefaultDateFormatType.Time, () => customTimeFormat, v => customTimeFormat = v);
            CreateDateTimeFormatTextBox(customDateAndTimeFormattingGroup, "Date and time format", DefaultDateFormatType.DateTime, () => customDateTimeFormat, v => customDateTimeFormat = v);
        }

        /// <summary>
        /// Getter and setter point at one of the working-copy fields, so the text box, the dialog
        /// and the example all share that field.
        /// </summary>
        private void CreateDateTimeFormatTextBox(IGroup group, string caption, DefaultDateFormatType dateFormatType, System.Func<string> getter, System.Action<string> setter)
        {
            group.AddTextBoxAndButton(caption, "Edit...", () => ShowEditCustomDateFormatForm(getter, setter))
                .Get(getter)
                .Set(setter);
            group.AddTextBox(caption + " example")
                .ShowLabel(false)
                .IndentControlMargin()
                .Editable(false)
                .Get(() => GetDateExample(dateFormatType, getter));
        }

        private void ShowEditCustomDateFormatForm(System.Func<string> getter, System.Action<string> setter)
        {
            // The dialog writes through setter while it is open, so when it returns false the
            // value from before the dialog is put back.
            var oldValue = getter();
            if (!new EditCustomDateFormatForm(getter, setter, Element, allowEmptyPattern: true).ShowDialogInTransaction(Element, "edit custom date format"))
                setter(oldValue);
        }

        private string GetDateExample(DefaultDateFormatType dateFormatType, System.Func<string> getter)
        {
            // An empty pattern gives "" here because of allowEmpty, which switches to the
            // culture's default example for this field's type; an invalid pattern still shows its
            // error text.
            var example = DateTimeFormatHelper.GetDateExample(getter(), Element, allowEmpty: true);
            if (example == "")
                return DateTimeFormatHelper.GetDefaultDateExample(dateFormatType, Element);
            return example;
        }

        public override bool BeforeCommit()
        {
            Element.CheckCompleteness = checkCompleteness;
            // Surrounding whitespace is dropped only here; the example boxes format the untrimmed
            // text.
            Element.CustomDateFormat = customDateFormat.Trim();
            Element.CustomTimeFormat = customTimeFormat.Trim();
            Element.CustomDateTimeFormat = customDateTimeFormat.Trim();
            return true;
        }
    }
}

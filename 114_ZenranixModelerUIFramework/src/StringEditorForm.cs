/*
 * Dialog spec, 512 wide, that edits one string in a single resizable multiline box shown without a
 * label and made the form's default property. Each change goes straight into Text. Validation runs
 * against that current text and is a no-op returning null until WithValidation replaces it.
 */
using System;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    public class StringEditorForm : DefaultFormSpec
    {
        public override int Width => 512;

        private string text;

        public string Text
        {
            get => text;
            private set => text = value;
        }

        Func<string, Validation> validation = (string val) => null;
        
        public override string Title { get; }

        public StringEditorForm(LocalizableString title, string text)
        {
            Title = title;
            Text = text;
        }

        public StringEditorForm WithValidation(Func<string, Validation> newValidationFunction)
        {
            // Returns the same instance so the call can be chained onto the constructor.
            validation = newValidationFunction;
            return this;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // 12 rows, no maximum length, proportional font, and contents rebuilt after each
            // stored change, in the MultilineTextBoxSpec constructor's argument order.
            grp
                .AddMultilineTextBox(Title, 12, null, false, true)
                .Get(() => Text)
                .Set(v => Text = v)
                .Validate(() => validation(Text))
                .ShowLabel(false)
                .MakeDefaultProperty()
                .Resizable(true);
            
        }
    }
}

/*
 * A one-field form that edits a string under a label, with an optional validator that otherwise
 * always succeeds; the edited text is read back from Value.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    public class TextEditorForm : DefaultFormSpec
    {
        private readonly string label;
        private readonly Func<string, Result> validate = _ => Result.Success();
        public TextEditorForm(string label, string value = null, Func<string, Result> validate = null)
        {
            this.label = label;
            Value = value;
            if (validate != null)
                this.validate = validate;
        }
        /// <summary>
        /// The label is lower-cased in the title, so "Name" gives "Edit name"; a null label makes
        /// this throw.
        /// </summary>
        public override string Title => "Edit " + label.ToLowerInvariant();
        public string Value { get; private set; }


        private Validation Validate(string value)
        {
            var result = validate(value);
            // A successful result maps to null, meaning no message; a failure becomes an error
            // validation.
            return result.Successful ? null : Validation.FromResult(ValidationType.Error, result);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddTextBox(label).Get(() => Value).Set(v => Value = v).Validate(() => Validate(Value));

        }
    }
}

/*
 * Form spec for editing one string that is shown after a fixed, read-only prefix. It can be given
 * an optional validator. Set `Value` before showing the form to prefill it, and read it afterwards
 * to get the edited result.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Integration
{
    public sealed class PrefixedTextEditorForm : DefaultFormSpec
    {
        private readonly string prefix;
        private readonly string label;

        public override string Title { get; }

        public PrefixedTextEditorForm(string formTitle, string label, string prefix)
        {
            Title = formTitle;
            this.prefix = prefix;
            this.label = label;
        }

        public string Value { get; set; }
        public Func<string, Validation> ValidateValue { get; set; }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // Lays out one row: the caption label, the prefix sized to its content, then a text
            // box that takes the remaining width.
            var group = grp.AddTable();
            group.AddColumn(ColumnWidth.ControlMargin).AddLabel(label);
            group.AddColumn(ColumnWidth.SizeToContent).AddLabel(prefix);
            group.AddColumn(ColumnWidth.AutoExpand).AddTextBox("Value").ShowLabel(false)
                .Get(() => Value)
                .Set(v => Value = v?.Trim())
                .Validate(() => ValidateValue?.Invoke(Value));
        }
    }
}

/*
 * Adds a reusable form helper that shows an editor for a StringTemplate's text. Every editor it
 * adds reads and writes the same template.Text, and each "..." or "Edit..." button opens a
 * TemplateForm dialog through FormSpecUtil.ShowEtoDialogInTransaction.
 */
using System;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    internal static class FormUtils
    {
        /// <summary>
        /// Adds a text box with a "..." button, then a two-column table. The table has an expanding
        /// text box and an "Edit..." button sized to its content. The dialog title is built from
        /// the caption, so "Subject" gives "Edit subject".
        /// </summary>
        public static void AddStringTemplate(this IGroup grp, string caption, StringTemplate template,
            bool multiline = false)
        {
            grp.AddTextBoxAndButton(caption, "...", () =>
                    FormSpecUtil.ShowEtoDialogInTransaction(new TemplateForm(template, "Edit " + caption.ToLower()),
                        template, "Edit " + caption.ToLower()))
                .Get(() => template.Text).Set(v => template.Text = v).Target(Target.Center);

            var t = grp.AddTable();

            var col = t.AddColumn(ColumnWidth.AutoExpand);
            // A multiline box starts at five lines. Both kinds of box are bound to the same getter
            // and setter, so they never hold different text.
            if (multiline)
                col.AddMultilineTextBox(caption, minLines: 5)
                    .Get(() => template.Text).Set(v => template.Text = v).Target(Target.Right);
            else col.AddTextBox(caption).Get(() => template.Text).Set(v => template.Text = v).Target(Target.Right);

            t.AddSpacing();
            
            var col2 = t.AddColumn(ColumnWidth.SizeToContent);

            col2.AddButton("Edit...", () =>
                FormSpecUtil.ShowEtoDialogInTransaction(new TemplateForm(template, "Edit " + caption.ToLower()),
                    template, "Edit " + caption.ToLower()));
        }
    }
}

/*
 * Dialog for editing a typed template: a text editor for the template text and a grid of its
 * arguments with new, edit, delete and move buttons. Each grid change runs through UndoManager on
 * the template. Adding and editing open a PrimitiveArgumentForm inside a transaction whose outcome
 * is the dialog result. The caller supplies the editor language and title, so the same form serves
 * different grammars.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;
using System;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;
using ITextEditorLanguage = Zenranix.Modeler.Controls.TextEditors.ITextEditorLanguage;

namespace Zenranix.Modeler.JavaActions
{
    internal class StringTemplateForm : DefaultFormSpec
    {
        private readonly TypedTemplate template;
        private readonly ITextEditorLanguage editorLanguage;

        public StringTemplateForm(TypedTemplate template, ITextEditorLanguage editorLanguage, string formTitle)
        {
            this.template = template;
            this.editorLanguage = editorLanguage;
            Title = formTitle;
        }

        public override string Title { get; }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddFormControl("Template", new TextEditorController(editorLanguage, false).SetHeight(200).ShowErrors(false))
                .Get(() => template.Text)
                .Set(v => template.Text = v)
                .Resizable(false);

            grp.AddGrid("Parameters", () => template.Arguments, InitArgumentsGrid, 137)
                .ShowLabel(true);
        }

        private void InitArgumentsGrid(IEtoGridConfig<TypedTemplateArgument> config)
        {
            config.AddToolNewButton(AddArgument);
            config.AddToolEditButton(EditArgument);
            config.AddToolDeleteButton(DeleteArgument);
            config.AddToolSeparator();
            config.AddToolMoveUpButton(MoveArgumentUp);
            config.AddToolMoveDownButton(MoveArgumentDown);

            // The index column is 1-based and is computed from each argument's current position,
            // so it changes when arguments are moved or deleted.
            config.AddTextColumn("Index", 15, GetArgumentIndex);
            config.AddTextColumn("Type", 50, getter: p => p.GetTypeDisplayString());
            config.AddTextColumn("Value", 100, getter: p => p.GetValueDisplayString());
        }

        private string GetArgumentIndex(TypedTemplateArgument arg)
        {
            // IndexOf is 0-based, so the first argument shows as 1. An argument missing from the
            // list would give -1 + 1 = 0.
            var index = template.Arguments.IndexOf(arg) + 1;
            return $"{index}";
        }

        private void MoveArgumentDown(TypedTemplateArgument arg)
        {
            // ListUtil reorders the template's own Arguments list, so the grid order and the Index
            // column both follow it.
            UndoManager.Do(template, "move parameter down", () => ListUtil.MoveDown(template.Arguments, arg));
        }

        private void MoveArgumentUp(TypedTemplateArgument arg)
        {
            UndoManager.Do(template, "move parameter up", () => ListUtil.MoveUp(template.Arguments, arg));
        }

        private void DeleteArgument(TypedTemplateArgument arg)
        {
            UndoManager.Do(template, "remove parameter", () => template.Arguments.Remove(arg));
        }

        private TypedTemplateArgument AddArgument()
        {
            // Captured by the lambda so the created argument can be returned after the transaction
            // finishes.
            TypedTemplateArgument newParameter = null;

            // TransactionDo returns the lambda's result, which is the edit dialog's result. The
            // argument is added to the list before the dialog opens. If the dialog does not return
            // true, the grid gets null instead of the argument.
            var cancelled = !UndoManager.TransactionDo(template, "add parameter", () =>
            {
                var newArgument = new PrimitiveTypedTemplateArgument(template);
                template.Arguments.Add(newArgument);
                newParameter = newArgument;
                return EditPrimitiveArgument(template, newArgument);
            });

            return cancelled ? null : newParameter;
        }

        private void EditArgument(TypedTemplateArgument argument)
        {
            // Only primitive arguments have an editor. Any other argument type falls through and
            // nothing happens.
            switch (argument)
            {
                case PrimitiveTypedTemplateArgument arg:
                    UndoManager.TransactionDo(template, "edit parameter", () => EditPrimitiveArgument(template, arg));
                    break;
            }
        }

        private bool EditPrimitiveArgument(TypedTemplate typedTemplate, PrimitiveTypedTemplateArgument argument)
        {
            var form = new PrimitiveArgumentForm(typedTemplate, argument);
            // The dialog result is returned so the callers can use it as the transaction outcome.
            return DialogUtils.ShowEtoDialog(form);
        }
    }
}

/*
 * Describes a form for editing a TypedTemplate. A resizable seven-line text box reads and writes
 * the template text, and a grid lists its arguments with index, type and value columns. The grid's
 * toolbar buttons call private handlers, each of which changes template.Arguments inside an
 * UndoManager call on the template. Adding and editing open a PrimitiveArgumentForm dialog whose
 * result the transaction lambda returns.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;

namespace Zenranix.Modeler.JavaActions {
    internal class TypedTemplateForm : DefaultFormSpec {
        /// <summary>
        /// The one template instance that the text box, the grid and every handler read or change.
        /// </summary>
        readonly TypedTemplate template;
        
        public TypedTemplateForm(TypedTemplate template, string formTitle) {
            this.template = template;
            this.Title = formTitle;
        }
        
        /// <summary>
        /// Get-only, so the constructor fixes the title.
        /// </summary>
        public override string Title { get; }
        
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm) {
            grp.AddMultilineTextBox("Template", 7)
                .Get(() => template.Text)
                .Set(v => template.Text = v)
                .Resizable(true);
            grp.AddGrid("Parameters", () => template.Arguments, InitArgumentsGrid)
                .ShowLabel(true);
        }

        private void InitArgumentsGrid(IEtoGridConfig<TypedTemplateArgument> config) {

            config.AddToolNewButton(AddArgument);
            config.AddToolEditButton(EditArgument);
            config.AddToolDeleteButton(DeleteArgument);
            config.AddToolSeparator();
            config.AddToolMoveUpButton(MoveArgumentUp);
            config.AddToolMoveDownButton(MoveArgumentDown);
            config.AddTextColumn("Index", 15, GetArgumentIndex);
            config.AddTextColumn("Type", 50, p=>p.GetTypeDisplayString());
            config.AddTextColumn("Value", 100, p => p.GetValueDisplayString());
        }

        /// <summary>
        /// Numbers the row from its current position in the list, so the number follows moves and
        /// deletes. The first argument gives "1", and an argument not in the list gives "0" because
        /// IndexOf yields -1.
        /// </summary>
        private string GetArgumentIndex(TypedTemplateArgument arg) { 
            int index = template.Arguments.IndexOf(arg) + 1;  // make it 1-based
            return $"{index}";
        }

        void MoveArgumentDown(TypedTemplateArgument arg) {
            UndoManager.Do(template, "move parameter down", () => ListUtil.MoveDown(template.Arguments, arg));
        }

        void MoveArgumentUp(TypedTemplateArgument arg) {
            UndoManager.Do(template, "move parameter up", () => ListUtil.MoveUp(template.Arguments, arg));
        }

        void DeleteArgument(TypedTemplateArgument arg) {
            UndoManager.Do(template, "remove parameter", () => template.Arguments.Remove(arg));
        }

        /// <summary>
        /// Creates a primitive argument, appends it and opens its dialog in one transaction.
        /// Returns null when TransactionDo returns false, otherwise the new argument.
        /// </summary>
        TypedTemplateArgument AddArgument() {
            TypedTemplateArgument newParameter = null;
            if (!UndoManager.TransactionDo(template, "add parameter", () => {
                var newArg = new PrimitiveTypedTemplateArgument(template);
                template.Arguments.Add(newArg);
                newParameter = newArg;                
                return EditPrimitiveArgument(template, newArg);
            })) {
                return null;
            }
            return newParameter;
        }

        void EditArgument(TypedTemplateArgument argument) {
            // Only primitive arguments have an editor here, so any other argument kind does
            // nothing.
            switch (argument) {
                case PrimitiveTypedTemplateArgument arg: UndoManager.TransactionDo(template, "edit parameter", () => EditPrimitiveArgument(template, arg)); break;
            }
        }

        bool EditPrimitiveArgument(TypedTemplate typedTemplate, PrimitiveTypedTemplateArgument argument) {
            return DialogUtils.ShowDialog(new PrimitiveArgumentForm(typedTemplate, argument));
        }        
    }
}

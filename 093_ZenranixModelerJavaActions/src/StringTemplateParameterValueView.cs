/*
 * Shows a string template parameter's text as read-only beside an Edit button. The button opens a
 * StringTemplateForm inside an undo transaction on the parameter value. The editor language is
 * built from the parameter type's Grammar each time the dialog opens, so a grammar change applies
 * at the next edit.
 */
using System;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.JavaActions.StringTemplate.TemplateLanguage;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;
using ITextEditorLanguage = Zenranix.Modeler.Controls.TextEditors.ITextEditorLanguage;

namespace Zenranix.Modeler.JavaActions
{
    internal class StringTemplateParameterValueView : DefaultParameterValueView<StringTemplateParameterType, StringTemplateParameterValue>
    {
        public StringTemplateParameterValueView(StringTemplateParameterType parameterType, StringTemplateParameterValue parameterValue) : base(parameterType, parameterValue)
        {
        }

        public override void CollectControls(IGroup grp, IMicroflowAction action)
        {
            // The text box is not editable; the text changes only through the dialog opened by the
            // button.
            grp.AddTextBoxAndButton(DefaultParameterName, "Edit...", EditTemplate)
                .Get(() => ParameterValue.TypedTemplate.Text)
                .Editable(false);
        }

        private void EditTemplate()
        {
            var editorLanguage = CreateEditorLanguage(ParameterType.Grammar);
            // The dialog result becomes the transaction outcome. The parameter name serves as the
            // dialog title and appears in the undo label.
            UndoManager.TransactionDo(ParameterValue, $"Edit {DefaultParameterName}", () => DialogUtils.ShowEtoDialog(new StringTemplateForm(ParameterValue.TypedTemplate, editorLanguage, DefaultParameterName)));
        }

        private static ITextEditorLanguage CreateEditorLanguage(StringTemplateParameterGrammar grammar)
        {
            ITemplateLanguage language;
            // Text uses parameter placeholders only, while Sql combines SQL with parameter
            // placeholders. Any other grammar value throws ArgumentOutOfRangeException, so each
            // new grammar needs its own case here.
            switch (grammar)
            {
                case StringTemplateParameterGrammar.Text:
                    language = new ParameterPlaceholdersTemplateLanguage();
                    break;
                case StringTemplateParameterGrammar.Sql:
                    language = new CombinedSqlAndParameterPlaceholdersTemplateLanguage();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(grammar), grammar.ToString());
            }
            return new StringTemplateTextEditorLanguage(language);
        }
    }
}

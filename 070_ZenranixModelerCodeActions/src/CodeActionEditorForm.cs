/*
 * Builds the tabbed settings editor for a code action, with pages for general settings, type
 * parameters, exposure as a flow action and documentation, plus any pages a subclass adds. Each
 * control reads straight from the code action and writes back through UndoManager calls. The
 * parameter and type-parameter dialogs run inside undo transactions and add the new object only
 * when the dialog is confirmed. The constructor records the starting return type and whether the
 * owning module may be edited; when it may not, grid tool buttons are left out and the form's
 * children are set read-only.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Microflows.ExposedActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Common;
using f = Eto.Forms;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.CodeActions
{
    public class CodeActionEditorForm : DefaultControlSpec
    {
        private readonly ICodeAction codeAction;
        private readonly IParameterTypeManager parameterTypeManager;
        private readonly string flowTypeName;
        /// <summary>
        /// Captured once at construction, before any edits, and handed to MxTypeFormPart as its
        /// last argument.
        /// </summary>
        private readonly MxType originalReturnType;
        private readonly bool editable;
        /// <summary>
        /// Set by CollectControls; until then it is null and FocusElement does nothing.
        /// </summary>
        private IUIFrameworkControl control;
        public CodeActionEditorForm(ICodeAction codeAction, IParameterTypeManager parameterTypeManager, string flowTypeName)
        {
            this.codeAction = codeAction;
            this.originalReturnType = codeAction.ReturnType;
            this.parameterTypeManager = parameterTypeManager;
            // Lowercased once so every caption and message built from it uses the same casing; a
            // null argument throws here.
            this.flowTypeName = flowTypeName.ToLowerInvariant();
            var module = codeAction.GetModule();
            // A code action without a module counts as editable.
            editable = module == null || module.IsEditable;
        }

        public override int ControlMargin => 96;

        /// <summary>
        /// Tab order follows the order of these calls: General, Type parameters, the expose page,
        /// Documentation, then any extra pages.
        /// </summary>
        public override void CollectControls(IGroup form, IUIFrameworkControl _control)
        {
            control = _control;
            var tab = form.AddTabControl();

            CollectGeneralTabPage(tab);
            CollectTypeParametersControls(tab.AddTabPage("Type parameters"));
            CollectMicroflowActionTabPage(tab);
            CollectDocumentationTabPage(tab);
            CollectExtraTabPages(tab);

            // Runs after every page, extra ones included, has been added to form.
            if (!editable)
                form.SetChildrenEditable(false);
        }

        /// <summary>
        /// Empty by default; subclasses add pages here, and they appear after Documentation.
        /// </summary>
        protected virtual void CollectExtraTabPages(TabControlSpec tabControl)
        {
        }

        private void CollectGeneralTabPage(TabControlSpec tabControl)
        {
            var page = tabControl.AddTabPage("General");
            // The pointer's setter renames the tabbed document rather than the code action itself.
            var namePropertyReference = PointerUtil.New(() => codeAction.Name, newValue => codeAction.RenameTabbedDocument(newValue));
            // The dialog's name check calls Rename in SKIP_REBUILD mode, and its bool result
            // decides whether the name is accepted; on OK the pointer's setter then passes the
            // chosen name to RenameTabbedDocument.
            page.AddTextBoxAndButton("Name", "Edit...", () => { EditStringProperty("Name", namePropertyReference, newValue => codeAction.Rename(ActionMode.SKIP_REBUILD, newValue, true)); }, editable)
                .Get(() => codeAction.Name);

            // The hint group appears only when at least one type parameter exists; names are
            // joined by CommasAnd with " and " as the final separator.
            if (codeAction.TypeParameters.Any())
            {
                var typeParametersAvailableGroup = page.AddGroupBox("Available type parameters");
                typeParametersAvailableGroup.AddLabel("The following type parameters are available: " + codeAction.TypeParameters.Select(t => t.Name).CommasAnd(" and ") + ".");
            }

            page.AddGroupBox("Parameters").AddGrid("Parameters", () => codeAction.Parameters, InitParameterGrid, 200)
                .Resizable();

            var returnTypeGroup = page.AddGroupBox("Return type");
            // The pointer writes ReturnType directly, while the callback wraps a setter in
            // ChangePropertyValue so the change becomes one undo step labelled from "ReturnType".
            var returnTypeForm = new MxTypeFormPart(codeAction, PointerUtil.New(() => codeAction.ReturnType, (newValue) => { codeAction.ReturnType = newValue; }), newValueSetter => ChangePropertyValue(codeAction, "ReturnType", newValueSetter), originalReturnType);
            returnTypeForm.CollectControls(returnTypeGroup);
        }

        private void CollectTypeParametersControls(IGroup grp)
        {
            var groupBox = grp.AddGroupBox("Information");
            // Type(false) puts the code action's kind into the sentence, so the text fits
            // whichever kind is being edited.
            groupBox.AddLabel("A type parameter is a placeholder for an entity that a user of the " + codeAction.Type(false) + " specifies when they fill in the argument.");
            // Grid rows come from codeAction.TypeParameters; InitTypeParameterGrid decides the
            // columns and which tool buttons appear.
            grp.AddGroupBox("Type parameters").AddGrid("Type parameters", () => codeAction.TypeParameters, InitTypeParameterGrid, 100)
                .Resizable();
        }

        private void CollectMicroflowActionTabPage(TabControlSpec tabControl)
        {
            var actionPage = tabControl.AddTabPage($"Expose as {flowTypeName} action");
            var groupBox = actionPage.AddGroupBox("Information");
            groupBox.AddLabel($"Exposing this {codeAction.Type(false)} will make it appear in the Toolbox window when editing a {flowTypeName}, in the category you choose. When this action is used in a {flowTypeName}, it will show the provided caption and icon.");
            var settings = actionPage.AddGroupBox("Settings");
            // Checking creates a fresh MicroflowActionInfo whose caption is the de-camel-cased
            // action name and whose category is the de-camel-cased module name, or an empty string
            // when there is no module; unchecking sets it to null. Either way the change is a
            // single undo step, and the null is why the getters below use ?. .
            settings.AddCheckBox($"Expose as {flowTypeName} action")
                .Get(() => codeAction.IsExposedAsMicroflowAction)
                .Set(shouldExpose =>
                    ChangePropertyValue(
                        codeAction,
                        $"Expose as {flowTypeName} action",
                        () => { codeAction.MicroflowActionInfo = shouldExpose
                            ? new MicroflowActionInfo(codeAction)
                            {
                                Caption = codeAction.Name.DeCamelCase(false),
                                Category = codeAction.GetModule()?.Name.DeCamelCase(false) ?? string.Empty,
                            }
                            : null; }));
            // The pointer's getter and setter dereference MicroflowActionInfo without a null
            // check, so they rely on the action being exposed. The button's enabled flag and the
            // Editable flag are both taken from IsExposedAsMicroflowAction when the controls are
            // built. Validation rejects a caption that is blank after trimming.
            settings.AddTextBoxAndButton("Caption", "Edit...", () => EditStringProperty("Caption", PointerUtil.New(() => codeAction.MicroflowActionInfo.Caption,
                                                                                                                  (newValue) => ChangePropertyValue(codeAction, "Caption", () => { codeAction.MicroflowActionInfo.Caption = newValue; })),
                                                                        validate: newValue => Result.Conditional(codeAction.IsExposedAsMicroflowAction && !String.IsNullOrEmpty(newValue.Trim()), "The caption of the " + flowTypeName + " action is required.")),
                                        codeAction.IsExposedAsMicroflowAction)
                                        .Get(() => codeAction.MicroflowActionInfo?.Caption)
                                        .Editable(codeAction.IsExposedAsMicroflowAction);
            // Same pattern as Caption: an undoable write through the pointer, a non-blank check
            // after trimming, and editability tied to exposure.
            settings.AddTextBoxAndButton("Category", "Edit...", () => EditStringProperty("Category", PointerUtil.New(() => codeAction.MicroflowActionInfo.Category,
                                                                                                                     (newValue) => ChangePropertyValue(codeAction, "Category", () => { codeAction.MicroflowActionInfo.Category = newValue; })),
                                                                        validate: newValue => Result.Conditional(codeAction.IsExposedAsMicroflowAction && !String.IsNullOrEmpty(newValue.Trim()), "The category of the " + flowTypeName + " action is required.")),
                                        codeAction.IsExposedAsMicroflowAction)
                                        .Get(() => codeAction.MicroflowActionInfo?.Category)
                                        .Editable(codeAction.IsExposedAsMicroflowAction);

            // The setter assigns IconId on MicroflowActionInfo without a null check, inside an
            // undo step labelled "Icon".
            settings
                .AddIdentifierSelector<ImageIdentifier, MxImage>(codeAction, "Icon", image => CommonSelectors.SelectImage(codeAction, image))
                .Get(() => codeAction.MicroflowActionInfo?.IconId)
                .Set(v => ChangePropertyValue(codeAction, "Icon", () => codeAction.MicroflowActionInfo.IconId = v))
                .Editable(codeAction.IsExposedAsMicroflowAction);
        }

        private void CollectDocumentationTabPage(TabControlSpec tabControl)
        {
            var page = tabControl.AddTabPage("Documentation");
            // Shown read-only; the text changes only through the Edit dialog below.
            page.AddMultilineTextBox("Documentation", 10)
                .Get(() => codeAction.Documentation)
                .Editable(false)
                .ShowLabel(false);

            // The first column expands to fill the row, so the 80-wide second column keeps the
            // Edit button at the right edge.
            var table = page.AddTable();
            table.AddColumn(ColumnWidth.AutoExpand);
            table
                .AddColumn(ColumnWidth.Absolute(80))
                .AddButton("Edit", () =>
                {
                    // WithValidation attaches ValidateDocumentation, so text that fails
                    // CheckJavaComment gets a blocking error in the dialog.
                    var editor = new StringEditorForm("Documentation", codeAction.Documentation)
                        .WithValidation(ValidateDocumentation);
                    // The text is written only when the dialog is confirmed, as one undo step;
                    // cancelling leaves Documentation unchanged.
                    if (DialogUtils.ShowDialog(editor))
                    {
                        ChangePropertyValue(codeAction, "Documentation", () => { codeAction.Documentation = editor.Text; });
                    }
                })
                .Enabled(editable);
        }

        /// <summary>
        /// In a read-only module only the sortable Name column is configured and the add, edit and
        /// delete buttons are skipped.
        /// </summary>
        private void InitTypeParameterGrid(IEtoGridConfig<TypeParameter> config)
        {
            config.AddTextColumn("Name", width: 50, getter: p => p.Name).Sortable();
            if (!editable)
                return;
            config.AddToolAddButton(AddTypeParameter);
            config.AddToolEditButton(EditTypeParameter, "Edit");
            config.AddToolDeleteButton(DeleteTypeParameter);
        }

        /// <summary>
        /// Four read-only text columns; the toolbar, which ends with move up and move down after a
        /// separator, is added only when editable.
        /// </summary>
        private void InitParameterGrid(IEtoGridConfig<ICodeActionParameter> config)
        {
            config.AddTextColumn("Name", width: 50, getter: p => p.Name);
            config.AddTextColumn("Type", width: 50, getter: p => p.TypeAsString);
            config.AddTextColumn("Category", width: 50, getter: p => p.Category);
            config.AddTextColumn("Description", width: 50, getter: p => p.Description);
            if (!editable)
                return;
            config.AddToolAddButton(AddParameter);
            config.AddToolEditButton(EditParameter, "Edit");
            config.AddToolDeleteButton(DeleteParameter);
            config.AddToolSeparator();
            config.AddToolMoveUpButton(MoveParameterUp);
            config.AddToolMoveDownButton(MoveParameterDown);
        }

        /// <summary>
        /// Each move is its own undo step on the code action, labelled "change order of
        /// parameters".
        /// </summary>
        private void MoveParameterUp(ICodeActionParameter parameter)
        {
            UndoManager.Do(codeAction, "change order of parameters", () => codeAction.Parameters.MoveUp(parameter));
        }

        private void MoveParameterDown(ICodeActionParameter parameter)
        {
            UndoManager.Do(codeAction, "change order of parameters", () => codeAction.Parameters.MoveDown(parameter));
        }

        /// <summary>
        /// The parameter is created before the dialog opens, but it joins codeAction.Parameters
        /// only when the dialog is confirmed. The dialog result is what the transaction lambda
        /// returns; when TransactionDo reports false, null is returned instead of the parameter.
        /// </summary>
        private ICodeActionParameter AddParameter()
        {
            var parameter = codeAction.CreateParameter();
            if (!UndoManager.TransactionDo(codeAction, "add parameter", () =>
            {
                var editParameterForm = new CodeActionParameterForm(parameter, parameterTypeManager.GetParameterTypeDefinitions(), isNew: true);
                var editParameterResult = DialogUtils.ShowEtoDialog(editParameterForm);
                if (editParameterResult)
                {
                    codeAction.Parameters.Add(parameter);
                }
                return editParameterResult;
            }))
            {
                return null;
            }

            return parameter;
        }

        /// <summary>
        /// The transaction is opened on the parameter itself, and the dialog's result is returned
        /// as the transaction's outcome.
        /// </summary>
        private void EditParameter(ICodeActionParameter parameter)
        {
            UndoManager.TransactionDo(parameter, "edit parameter", () =>
            {
                var editParameterForm = new CodeActionParameterForm(parameter, parameterTypeManager.GetParameterTypeDefinitions(), isNew: false);
                return DialogUtils.ShowEtoDialog(editParameterForm);
            });
        }

        /// <summary>
        /// The removal is recorded with the parameter, not the code action, as the undo-manager
        /// provider.
        /// </summary>
        private void DeleteParameter(ICodeActionParameter parameter)
        {
            UndoManager.Do(parameter, "remove parameter", () => codeAction.Parameters.Remove(parameter));
        }

        /// <summary>
        /// Opens a NameEditorForm on the current value and attaches nameCheck and validate only
        /// when they are supplied. The pointer's setter runs only on OK, so a cancelled dialog
        /// leaves the property untouched.
        /// </summary>
        private static void EditStringProperty(string propertyName, Pointer<string> propertyRef, Func<string, bool> nameCheck = null, Func<string, Result> validate = null)
        {
            var nameEditor = new NameEditorForm(propertyName, propertyRef.Get());
            if (nameCheck != null)
                nameEditor.CheckName(nameCheck);
            if (validate != null)
                nameEditor.ValidateName(validate);

            if (nameEditor.ShowDialog() == DialogResult.OK)
                propertyRef.Set(nameEditor.SelectedName);
        }

        /// <summary>
        /// Same pattern as AddParameter: the type parameter is created first and added only on
        /// confirmation. It is returned only when the transaction succeeds, otherwise null.
        /// </summary>
        private TypeParameter AddTypeParameter()
        {
            var typeParameter = codeAction.CreateTypeParameter();
            var result = UndoManager.TransactionDo(codeAction, "add type parameter", () =>
            {
                var editTypeParameterForm = new TypeParameterForm(typeParameter, true);
                var editTypeParameterResult = DialogUtils.ShowEtoDialog(editTypeParameterForm);
                if (editTypeParameterResult)
                    codeAction.TypeParameters.Add(typeParameter);
                return editTypeParameterResult;
            });
            return result ? typeParameter : null;
        }

        /// <summary>
        /// Static because it touches only the type parameter; the transaction is opened on that
        /// object.
        /// </summary>
        private static void EditTypeParameter(TypeParameter typeParameter)
        {
            UndoManager.TransactionDo(typeParameter, "edit type parameter", () =>
            {
                var editTypeParameterForm = new TypeParameterForm(typeParameter, false);
                return DialogUtils.ShowEtoDialog(editTypeParameterForm);
            });
        }

        /// <summary>
        /// When IsTypeParameterUsed reports a use, an info message is shown and nothing is removed;
        /// otherwise the removal is one undo step on the code action.
        /// </summary>
        private void DeleteTypeParameter(TypeParameter typeParameter)
        {
            if (codeAction.IsTypeParameterUsed(typeParameter))
            {
                Dialogs.Info("You cannot delete " + typeParameter.TypeAndName(true, true) + " as it is currently used in the parameters or the return type.");
                return;
            }

            UndoManager.Do(codeAction, "remove type parameter", () => codeAction.TypeParameters.Remove(typeParameter));
        }

        /// <summary>
        /// The undo label is the property name de-camel-cased and lowercased, so "Caption" is
        /// recorded as "caption".
        /// </summary>
        private static void ChangePropertyValue(IUndoManagerProvider document, string propertyName, System.Action propertySetter)
        {
            UndoManager.PropDo(document, propertyName.DeCamelCase(false).ToLower(), propertySetter);
        }

        /// <summary>
        /// Before CollectControls has run, control is null and the call does nothing.
        /// </summary>
        public void FocusElement(FocusInfo focusInfo)
        {
            control?.FocusElement(focusInfo.Element);
        }

        /// <summary>
        /// A null result means no validation problem; a problem found by CheckJavaComment becomes a
        /// blocking error carrying its message.
        /// </summary>
        internal static Validation ValidateDocumentation(string newValue)
        {
            Option<ProblemDescription> check = CodeActionUtil.CheckJavaComment(newValue);
            if (!check.HasValue)
                return null;
            return Validation.BlockingError(check.Value.Message);
        }
    }
}

/*
 * Shows an action's output variable name, and optionally its type, in a form and renames the
 * variable on commit. The constructor reads the current name through a pointer. An empty name
 * means no name has been chosen yet, so each CollectControls call generates a fresh suggestion
 * from the microflow, the data type and an optional prefix until the user types one. The text box
 * edits only the pending name. Validation checks it against naming rules and existing microflow
 * variables. BeforeCommit renames references in the microflow and then writes the new name back
 * through the pointer. The New helpers take the microflow from the action and, for IVariableSource
 * actions, build the pointer over VariableName.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    [Utility.OldStyle("Please use OutputVariableFormPart instead.")]
    public sealed class VariableSourceFormPart: IFormPart
    {
        private readonly Func<string> nameSuggestion;
        private readonly bool showOutputType;
        private readonly Utility.Pointer<string> variableNamePtr;
        private readonly Func<bool> isNameEditable;
        private readonly Func<DataType> getVariableDataType;
        private readonly MicroflowBase microflow;
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;
        private readonly string outputLabelOverride;

        /// <summary>
        /// Pending name shown in the text box; it differs from the pointer's value until
        /// BeforeCommit writes it back.
        /// </summary>
        private string newOutputVariableName;
        /// <summary>
        /// Once true, UpdateName stops replacing the pending name with generated suggestions.
        /// </summary>
        private bool userHasChangedName;

        public static VariableSourceFormPart New<VariableSourceAction>(VariableSourceAction variableSource, Utility.Pointer<string> variableNamePtr, Func<bool> isNameEditable, Func<DataType> getVariableDataType, Func<string> objectVariableNamePrefix = null, bool showOutputType = false, string outputLabelOverride = null)
            where VariableSourceAction : IMicroflowAction
        {
            // The prefix argument becomes the constructor's nameSuggestion.
            return new VariableSourceFormPart(variableNamePtr, isNameEditable, getVariableDataType, variableSource.GetMicroflow(), nameSuggestion: objectVariableNamePrefix, showOutputType: showOutputType, outputLabelOverride: outputLabelOverride);
        }

        public static VariableSourceFormPart New<VariableSourceAction>(VariableSourceAction variableSource, Func<bool> isNameEditable, Func<DataType> getVariableDataType, Func<string> objectVariableNamePrefix = null, bool showOutputType = false, string outputLabelOverride = null)
            where VariableSourceAction : IMicroflowAction, IVariableSource
        {
            // Builds a pointer that reads and writes the action's VariableName, then uses the
            // explicit-pointer overload.
            return New(variableSource, Utility.PointerUtil.New(() => variableSource.VariableName, v => variableSource.VariableName = v), isNameEditable, getVariableDataType, objectVariableNamePrefix, showOutputType, outputLabelOverride);
        }

        public VariableSourceFormPart(
            Utility.Pointer<string> variableNamePtr,
            Func<bool> isNameEditable,
            Func<DataType> getVariableDataType,
            MicroflowBase microflow,
            Func<string> nameSuggestion = null,
            bool showOutputType = false,
            string outputLabelOverride = null)
        {
            this.outputLabelOverride = outputLabelOverride;
            this.nameSuggestion = nameSuggestion;
            this.showOutputType = showOutputType;
            this.variableNamePtr = variableNamePtr;
            this.isNameEditable = isNameEditable;
            this.getVariableDataType = getVariableDataType;
            this.microflow = microflow;
            microflowVariableNameGenerator = new MicroflowVariableNameGenerator();

            newOutputVariableName = variableNamePtr.Get();
            // Any name other than exactly "" counts as already chosen and is never replaced by a
            // generated one, and that includes null; only an empty name gets suggestions.
            userHasChangedName = newOutputVariableName != ""; //e.g. editing an existing input action
        }

        private void UpdateName()
        {
            if (this.userHasChangedName)
            {
                return;
            }

            // Runs on every CollectControls call, so a data type that changed between calls yields
            // a new suggestion; with no prefix, "" is passed to the generator.
            newOutputVariableName = this.microflowVariableNameGenerator.GenerateVariableName(microflow, this.getVariableDataType(), this.nameSuggestion != null ? this.nameSuggestion() : "");
        }

        public void CollectControls(UIFramework.IGroup grp)
        {
            UpdateName();

            if (showOutputType)
            {
                // The Type box has only a getter, so it is read-only and reevaluates the data type
                // each time it is shown.
                grp.AddTextBox("Type").Get(() => getVariableDataType().ToString());
            }

            // Editing the box stores the pending name and sets userHasChangedName, which stops
            // later suggestions from overwriting what the user typed.
            grp.AddTextBox(GetOutputLabel()).Get(() => this.newOutputVariableName).Set(v =>
                {
                    this.newOutputVariableName = v;
                    this.userHasChangedName = true;
                }).Editable(this.isNameEditable()).Validate(() =>
                    {
                        // Nothing is validated when the name cannot be edited or still equals the
                        // stored name, so an unchanged existing name never clashes with its own
                        // variable in FindVariable.
                        if (!this.isNameEditable() || !this.NameHasChanged)
                        {
                            return null;
                        }

                        var result = Common.NameUtil.IsValidName(Variable.NameConfig, this.newOutputVariableName);

                        if (!result.Successful)
                        {
                            return Validation.FromResult(ValidationType.Error, result);
                        }
                        // Naming rules are checked first, and a name that passes but is already
                        // used by another variable in the microflow blocks the form.
                        if (this.VariableWithSameNameExists())
                        {
                            return Validation.BlockingError("Another variable with the same name as the output variable already exists.");
                        }

                        return null;
                    });
        }

        private string GetOutputLabel()
        {
            var variableDataType = getVariableDataType();

            // The override always wins; otherwise list types get "List name", object types get
            // "Object name" and all others get "Variable name".
            if (outputLabelOverride != null)
            {
                return outputLabelOverride;
            }

            if (variableDataType.IsList || variableDataType.IsAnyList)
            {
                return "List name";
            }

            return variableDataType.IsObject || variableDataType.IsAnyObject ? "Object name" : "Variable name";
        }

        private bool VariableWithSameNameExists()
        {
            // An empty name skips the lookup and reports no clash.
            if (String.IsNullOrEmpty(this.newOutputVariableName))
            {
                return false;
            }

            return this.microflow.FindVariable(this.newOutputVariableName) != null;
        }

        public bool BeforeCommit()
        {
            if (this.NameHasChanged)
            {
                // The rename needs the old name from the pointer, so it must run before the
                // pointer is set; in the reverse order the old name would be lost and references
                // would not be renamed.
                this.microflow.RenameVariable(this.variableNamePtr.Get(), this.newOutputVariableName);
                this.variableNamePtr.Set(this.newOutputVariableName);
            }
            return true;
        }

        private bool NameHasChanged
        {
            get
            {
                // Compares the pending name with the name currently stored through the pointer.
                return this.newOutputVariableName != this.variableNamePtr.Get();
            }
        }
    }
}

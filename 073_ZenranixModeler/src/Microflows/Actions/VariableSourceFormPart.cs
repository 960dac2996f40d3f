/*
 * Form part that shows and edits the output variable name of a microflow action, optionally with
 * its data type. The name is read through a Pointer and kept in newOutputVariableName while the
 * form is open. BeforeCommit writes it back and renames the variable in the microflow, but only if
 * the name differs from the pointer's current value. While the name is still unchosen,
 * CollectControls regenerates a suggestion on each run. Validation blocks names that are not valid
 * and names already used by a variable in the microflow.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    /// <summary>
    /// This helper class represent what can be displayed and changed about a <see cref="IVariableSource"/>
    /// * the actual variable source part:
    ///   - <see cref="IVariableSource.VariableName"/> variable name
    ///   - <see cref="VariableSourceFormPart.getVariableDataType"/> variable data type
    /// * related to the action:
    ///   - <see cref="MicroflowBase"/> to check for existing names and make valid suggestions
    ///   - <see cref="VariableSourceFormPart.isNameEditable"/> variable name is (always) editable
    ///   - <see cref="VariableSourceFormPart.nameSuggestion"/> variable name suggestion
    /// </summary>
    [OldStyle("Please use OutputVariableFormPart instead.")]
    public sealed class VariableSourceFormPart : IFormPart
    {
        /// <summary>
        /// Base text for generated names; when null, the generator receives an empty string.
        /// </summary>
        private readonly Func<string> nameSuggestion;
        private readonly bool showOutputType;
        private readonly Pointer<string> variableNamePtr;
        private readonly Func<bool> isNameEditable;
        private readonly Func<DataType> getVariableDataType;
        private readonly MicroflowBase microflow;
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

        private string newOutputVariableName;
        /// <summary>
        /// Once true, UpdateName leaves newOutputVariableName alone; it is set when the starting
        /// name is non-empty or when the text box is edited.
        /// </summary>
        private bool userHasChangedName;

        public static VariableSourceFormPart New<VariableSourceAction>(
            VariableSourceAction variableSource,
            Pointer<string> variableNamePtr,
            Func<bool> isNameEditable,
            Func<DataType> getVariableDataType,
            Func<string?>? objectVariableNamePrefix = null,
            bool showOutputType = false
        )
            where VariableSourceAction : IMicroflowAction
        {
            // objectVariableNamePrefix becomes the constructor's nameSuggestion callback.
            return new VariableSourceFormPart(variableNamePtr, isNameEditable, getVariableDataType, variableSource.GetMicroflow(), objectVariableNamePrefix, showOutputType);
        }

        public static VariableSourceFormPart New<VariableSourceAction>(
            VariableSourceAction variableSource,
            Func<bool> isNameEditable,
            Func<DataType> getVariableDataType,
            Func<string?>? objectVariableNamePrefix = null,
            bool showOutputType = false
        )
            where VariableSourceAction : IMicroflowAction, IVariableSource
        {
            // Builds a pointer over the action's own VariableName property, reading and writing it
            // directly, and delegates to the overload above.
            return New(variableSource, PointerUtil.New(() => variableSource.VariableName, v => variableSource.VariableName = v), isNameEditable, getVariableDataType, objectVariableNamePrefix, showOutputType);
        }

        public VariableSourceFormPart(
            Pointer<string> variableNamePtr,
            Func<bool> isNameEditable,
            Func<DataType> getVariableDataType,
            MicroflowBase microflow,
            Func<string?>? nameSuggestion = null,
            bool showOutputType = false
        )
        {
            this.nameSuggestion = nameSuggestion;
            this.showOutputType = showOutputType;
            this.variableNamePtr = variableNamePtr;
            this.isNameEditable = isNameEditable;
            this.getVariableDataType = getVariableDataType;
            this.microflow = microflow;

            microflowVariableNameGenerator = new MicroflowVariableNameGenerator();
            newOutputVariableName = variableNamePtr.Get()!;
            // A starting name of "" marks the name as not yet chosen, so UpdateName will generate
            // one; any other value, such as "Customer", is kept as it is.
            userHasChangedName = newOutputVariableName != "";
        }

        private void UpdateName()
        {
            if (userHasChangedName)
            {
                return;
            }
            // Runs at the start of each CollectControls, so a changed data type gives a freshly
            // generated name until the user edits the field.
            newOutputVariableName = microflowVariableNameGenerator.GenerateVariableName(microflow, getVariableDataType(), nameSuggestion == null ? "" : nameSuggestion());
        }

        public void CollectControls(IGroup grp)
        {
            UpdateName();

            if (showOutputType)
            {
                grp.AddTextBox("Type").Get(() => getVariableDataType().ToString());
            }

            var dataType = getVariableDataType();
            // IsList is checked first, so a type that is both a list and an object gets the
            // caption List; any other type gets Name.
            var variableNameCaption = dataType.IsList ? "List" : dataType.IsObject ? "Object" : "Name";

            grp.AddTextBox(variableNameCaption)
                .Get(() => newOutputVariableName)
                .Set(v =>
                {
                    newOutputVariableName = v;
                    userHasChangedName = true;
                })
                .Editable(isNameEditable())
                .Validate(() =>
                {
                    // Validation is skipped when the field is read-only or still equals the stored
                    // name. Otherwise an unchanged name would find its own variable and be
                    // reported as a duplicate.
                    if (!isNameEditable() || !NameHasChanged)
                    {
                        return null;
                    }
                    var validName = NameUtil.IsValidName(Variable.NameConfig, newOutputVariableName);
                    if (!validName.Successful)
                    {
                        return Validation.FromResult(ValidationType.BlockingError, validName);
                    }
                    if (VariableWithSameNameExists())
                    {
                        return Validation.LegacyBlockingError("Another variable with the same name as the output variable already exists.");
                    }
                    return null;
                });
        }

        private bool VariableWithSameNameExists()
        {
            // An empty name never counts as a duplicate.
            return !String.IsNullOrEmpty(newOutputVariableName) && microflow.FindVariable(newOutputVariableName) != null;
        }

        public bool BeforeCommit()
        {
            if (NameHasChanged)
            {
                // The rename needs the old name, which the pointer still holds here, so it must
                // run before the pointer is set to the new name.
                microflow.RenameVariable(variableNamePtr.Get()!, newOutputVariableName);
                variableNamePtr.Set(newOutputVariableName);
            }
            // Always returns true; this method never blocks the commit.
            return true;
        }

        /// <summary>
        /// Uses case-sensitive string comparison, so changing only the letter case counts as a
        /// change and triggers a rename.
        /// </summary>
        private bool NameHasChanged => newOutputVariableName != variableNamePtr.Get();
    }
}

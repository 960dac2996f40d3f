    /*
     * Provides the output-variable name box for action forms and writes the chosen name back
     * through a pointer when OK is pressed. A new action gets a unique name from the microflow; an
     * existing name is kept and counts as user-entered, so UpdateName leaves it alone. OnOKPressed
     * trims and validates the name, refuses a clash with another variable, stores it and renames
     * references in the microflow.
     */
    using System;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.UIFramework;
    using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Microflows.Actions
{
	public class OutputVariableFormPart
	{
		readonly MicroflowBase microflow;

		readonly Pointer<string> namePointer;
		
		readonly Func<bool> useReturnVariable;

		readonly Func<string> outputVariableLabel;

		string currentName;

		/// <summary>
		/// True when the name came from the model or the user typed non-empty text; while false,
		/// UpdateName may replace currentName with suggestions.
		/// </summary>
		bool hasUserEditedName;

		public OutputVariableFormPart(MicroflowBase microflow, Pointer<string> namePointer, Func<bool> useReturnVariable, Func<string> outputVariableLabel = null, string defaultName = "Variable") {
			this.microflow = microflow;
			this.namePointer = namePointer;
			this.useReturnVariable = useReturnVariable;
			this.outputVariableLabel = outputVariableLabel;
			// e.g. an empty pointer with default "Variable" gives a unique name from the microflow
			// based on "Variable" and leaves the flag false.
			bool nameWasAlreadySet = namePointer.Get() != "";
			currentName = nameWasAlreadySet
					  ? namePointer.Get()
					  : microflow.GetUniqueVariableName(defaultName, false);
			hasUserEditedName = nameWasAlreadySet;
		}

		/// <summary>
		/// Overload for actions that always use their return variable.
		/// </summary>
		public OutputVariableFormPart(MicroflowBase microflow, Pointer<string> namePointer, Func<string> outputVariableLabel = null, string defaultOutputVariableName = "Variable")
			: this(microflow, namePointer, () => true, outputVariableLabel, defaultOutputVariableName)
		{
		}

		public void CollectControls(IGroup outputGroup)
		{
			var variableLabel = outputVariableLabel == null ? "Variable name" : outputVariableLabel();
			outputGroup.AddTextBox(variableLabel)
				.Get(() => currentName)
				.Set(v => {
					// Clearing the box resets the flag, so later suggestions apply again.
					hasUserEditedName = (v != "");
					currentName = v;
				});
		}

		public void UpdateName(string suggestedName) {
			if(!hasUserEditedName) {
				// A suggestion equal to the stored name is kept as is instead of going through
				// GetUniqueVariableName.
				currentName = (namePointer.Get() == suggestedName)
					? suggestedName
					: microflow.GetUniqueVariableName(suggestedName, false);
			}
		}

		public Result OnOKPressed() {
			// Nothing is validated or stored when the action does not use a return variable.
			if(!useReturnVariable())
				return Result.Success();
			
			// Null or empty text is passed on untrimmed and left for IsValidName to reject.
			var newName = string.IsNullOrEmpty(currentName) ? currentName : currentName.Trim();
			
			var nameResult = NameUtil.IsValidName(Variable.NameConfig, newName);
			if(!nameResult.Successful) {
				return nameResult;
			}
			
			var oldName = namePointer.Get();
			if(newName != oldName) {
				// The clash check runs only for a changed name, so keeping the current name never
				// collides with the variable itself.
				if(microflow.FindVariable(newName) != null) {
					return Result.Failure("A variable with the name '{0}' already exists.", new object[] {
						newName
					});
				}
				namePointer.Set(newName);
				// variable maybe didn't get renamed due to not showing the variable name controls
				if(namePointer.Get() == newName) {
					// The microflow rename runs only after the pointer holds the new name, and
					// uses the name read before the change.
					microflow.RenameVariable(oldName, newName);
				}
			}
			return Result.Success();
		}
	}
}

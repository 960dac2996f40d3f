/*
 * Extension methods that let callers treat both variable-use interfaces alike. IUseVariable
 * exposes names and a rename method, while IUseVariables exposes get/set pointers. Each method
 * tries IUseVariable first and otherwise casts to IUseVariables, which throws InvalidCastException
 * if the object implements neither.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	public static class UseVariablesUtil
	{

		public static IEnumerable<Pointer<string>> GetVariables(this IUseVariableBase useVariable)
		{

			IUseVariable oldStyleUseVariable = useVariable as IUseVariable;
			if (oldStyleUseVariable != null) {

				// Wraps each name in a pointer that returns that name and whose setter renames
				// from that name to the new value.
				return
					from s in oldStyleUseVariable.GetUsedVariables ()
					select PointerUtil.New(() => s, v => oldStyleUseVariable.RenameVariable (s, v));
			}

			return ((IUseVariables)useVariable).Variables;

		}

		public static void RenameVariable(this IUseVariableBase useVariable, string oldName, string newName)
		{

			IUseVariable oldStyleUseVariable = useVariable as IUseVariable;
			if (oldStyleUseVariable != null) {
				oldStyleUseVariable.RenameVariable(oldName, newName);
				return;
			}

			// Renames through every pointer whose current value equals oldName.
			foreach (Pointer<string> v in ((IUseVariables)useVariable).Variables.Where(v => v.Get() == oldName))
				v.Set(newName);

		}

		public static IEnumerable<string> GetUsedVariables(this IUseVariableBase useVariable)
		{

			IUseVariable oldStyleUseVariable = useVariable as IUseVariable;
			if (oldStyleUseVariable != null) {
				return oldStyleUseVariable.GetUsedVariables ();
			}

			// Only the pointer-based path drops null and empty names.
			return ((IUseVariables)useVariable).Variables.Select(v => v.Get()).Where(v => !string.IsNullOrEmpty(v));

		}
	}

}

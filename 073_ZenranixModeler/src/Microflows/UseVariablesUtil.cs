/*
 * Extension methods that give one API over two styles of variable users: IUseVariable, which
 * exposes names and a rename method, and IUseVariables, which exposes a list of string pointers.
 * Each method tries the IUseVariable style first and otherwise casts to IUseVariables, so an
 * object implementing neither throws InvalidCastException.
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
            var oldStyleUseVariable = useVariable as IUseVariable;
            if (oldStyleUseVariable != null)
            {
                // Each name becomes a pointer whose getter returns the captured name and whose
                // setter renames it through the object, so callers can treat both styles as
                // pointers.
                return oldStyleUseVariable.GetUsedVariables().Select(s => PointerUtil.New(() => s, v => oldStyleUseVariable.RenameVariable(s, v)));
            }

            return ((IUseVariables)useVariable).Variables;
        }

        public static void RenameVariable(this IUseVariableBase useVariable, string oldName, string newName)
        {
            var oldStyleUseVariable = useVariable as IUseVariable;
            if (oldStyleUseVariable != null)
            {
                oldStyleUseVariable.RenameVariable(oldName, newName);
                return;
            }

            // Every pointer holding oldName is set, so duplicate references are all renamed.
            foreach (var variable in ((IUseVariables)useVariable).Variables.Where(v => v.Get() == oldName))
            {
                variable.Set(newName);
            }
        }

        public static IEnumerable<string> GetUsedVariables(this IUseVariableBase useVariable)
        {
            var oldStyleUseVariable = useVariable as IUseVariable;
            if (oldStyleUseVariable != null)
            {
                return oldStyleUseVariable.GetUsedVariables();
            }

            // Null or empty names are dropped here, but the IUseVariable branch returns its names
            // unfiltered.
            return ((IUseVariables)useVariable).Variables.Select(v => v.Get()).Where(v => !string.IsNullOrEmpty(v));
        }
    }
}

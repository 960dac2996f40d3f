/*
 * An older contract, marked OldStyle in favour of IUseVariables, that lists the names of used
 * variables and renames one.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows;

[OldStyle("Use IUseVariables")]
public interface IUseVariable : IUseVariableBase {
    void RenameVariable(string oldName, string newName);
    IList<string> GetUsedVariables();
}

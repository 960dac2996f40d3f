/*
 * Older variable-use contract, marked OldStyle in favour of IUseVariables; it renames variables
 * and lists the names used.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[OldStyle("Use IUseVariables")]
	public interface IUseVariable : IUseVariableBase
	{
		void RenameVariable(string oldName, string newName);
		IList<string> GetUsedVariables();
	}
}

/*
 * Lists the global variables available in a project.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Microflows
{
	public interface IGlobalVariablesProvider
	{
		IEnumerable<Variable> GetGlobalVariables(IProject project);
	}
}

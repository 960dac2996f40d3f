/*
 * Variable-use contract that exposes each used variable name through a Pointer to a string.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows
{
	public interface IUseVariables : IUseVariableBase
	{
		IEnumerable<Pointer<string>> Variables { get; }
	}
}

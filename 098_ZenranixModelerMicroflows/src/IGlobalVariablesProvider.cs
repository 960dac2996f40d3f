/*
 * Supplies the variables available globally in a given project.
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

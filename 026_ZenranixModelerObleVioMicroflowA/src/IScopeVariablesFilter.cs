/*
 * Internal contract that narrows the scope variables, given the previous microflow object.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    internal interface IScopeVariablesFilter
    {
        IReadOnlyList<Variable> Filter(IMicroflowObject previousObject, IReadOnlyList<Variable> scopeVariables);
    }
}

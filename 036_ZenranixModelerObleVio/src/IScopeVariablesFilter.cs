/*
 * Internal contract that narrows a list of scope variables, using the given previous microflow
 * object.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio
{
    internal interface IScopeVariablesFilter
    {
        IReadOnlyList<Variable> Filter(IMicroflowObject previousObject, IReadOnlyList<Variable> scopeVariables);
    }
}

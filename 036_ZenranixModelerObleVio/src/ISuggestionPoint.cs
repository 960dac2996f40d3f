/*
 * A place in a microflow where suggestions apply: its origin object, the variables in scope there,
 * and insertion of a new object at a location.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio
{
    public interface ISuggestionPoint
    {
        IMicroflowObject OriginObject { get; }

        IReadOnlyList<Variable> ScopeVariables { get; }

        T InsertMicroflowObject<T>(Location suggestionPointLocation) where T : MicroflowObject;
    }
}

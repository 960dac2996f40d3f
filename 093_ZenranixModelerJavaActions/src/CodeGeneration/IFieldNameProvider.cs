/*
 * Contract that maps each given named parameter of a project to a field name, keyed by the
 * parameter.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
    public interface IFieldNameProvider
    {
        Dictionary<TParameter, string> GetFieldNames<TParameter>(IProject project, IEnumerable<TParameter> parameters)
            where TParameter : INamedObject;
    }
}

/*
 * Maps each parameter to its own name as its Java field name, after rejecting the whole input if
 * any two parameters share a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
    [Service]
    public class FieldNameProvider : IFieldNameProvider
    {
        public Dictionary<TParameter, string> GetFieldNames<TParameter>(IProject project, IEnumerable<TParameter> parameters) where TParameter : INamedObject
        {
            // The list is keyed by the parameter objects themselves, so lookups need the same
            // instances.
            var parameterList = parameters.ToList();
            if (parameterList.Duplicates(param => param.Name).Any())
            {
                throw new ArgumentException("Parameter names must be unique.", nameof(parameters));
            }

            return parameterList.ToDictionary(x => x, x => x.Name);
        }
    }
}

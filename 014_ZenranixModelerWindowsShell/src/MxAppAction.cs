/*
 * Immutable records that name an action together with its documentation, its return value and its
 * named, typed parameters.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.WindowsShell
{
    public sealed class MxAppAction
    {
        public MxAppAction(string name, string documentation, IEnumerable<MxAppActionParameter> parameters, string returnValue)
        {
            Name = name;
            Documentation = documentation;
            // The sequence is stored as given. A lazily evaluated sequence is therefore evaluated
            // again each time Parameters is enumerated.
            Parameters = parameters;
            ReturnValue = returnValue;
        }

        public string Name { get; private set; }
        public string Documentation { get; private set; }
        public IEnumerable<MxAppActionParameter> Parameters { get; private set; }
        public string ReturnValue { get; private set; }
    }

    public sealed class MxAppActionParameter
    {
        public MxAppActionParameter(string name, string parameterType)
        {
            Name = name;
            ParameterType = parameterType;
        }

        /// <summary>
        /// DisplayName supplies the label that components reading DisplayNameAttribute show instead
        /// of the property name.
        /// </summary>
        [System.ComponentModel.DisplayName("Name")]
        public string Name { get; private set; }

        [System.ComponentModel.DisplayName("Parameter type")]
        public string ParameterType { get; private set; }
    }
}

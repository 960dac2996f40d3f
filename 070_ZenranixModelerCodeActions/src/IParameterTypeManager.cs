using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    /// <summary>
    /// Entry point for turning a parameter type into the editor used in the call dialog.
    /// </summary>
    [RegisterAll]
    public interface IParameterTypeManager
    {
        /// <summary>
        /// This looks for all the parameter type definitions that we know of and tries to assign them
        /// to the correct type definition provider. </summary>
        /// <returns>A list of parameter type definitions</returns>
        IList<IParameterTypeDefinition> GetParameterTypeDefinitions();

        /// <summary>
        /// Both arguments must be non-null; the call dialog passes the parameter's type and its
        /// mapped value.
        /// </summary>
        IParameterValueView CreateParameterValueView([NotNull] ParameterType parameterType, [NotNull] ICodeActionParameterValue parameterValue);
    }
}

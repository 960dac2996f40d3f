using Zenranix.Common;
using Zenranix.Modeler.CodeActions.CallActions;

namespace Zenranix.Modeler.CodeActions
{
    /// <summary>
    /// Describes one parameter type: matches it, creates it and builds its editors for the
    /// definition and for call values.
    /// </summary>
    public interface IParameterTypeDefinition
    {
        /// <summary>
        /// Whether the parameter type is visible to end users. If it is not, it means that it is some kind of system type, such as UserRoles. 
        /// </summary>
        bool IsPublic { get; }
        
        /// <summary>
        /// Tells whether this definition handles the given type instance.
        /// </summary>
        bool IsFor(ParameterType parameterType);

        ParameterType CreateParameterType(ICodeActionParameter container);

        IParameterTypeView CreateTypeView(ParameterType parameterType);
        IParameterValueView CreateValueView(ParameterType parameterType, ICodeActionParameterValue parameterValue);
    }
}

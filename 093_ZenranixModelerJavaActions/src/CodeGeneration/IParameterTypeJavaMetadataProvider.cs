/*
 * Contract letting a provider say whether it handles a parameter type and build Java metadata for
 * it.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
    [RegisterAll]
    public interface IParameterTypeJavaMetadataProvider
    {
        bool IsFor(ParameterType parameterType);

        IParameterTypeMetadata Create(ParameterType parameterType);
    }
}

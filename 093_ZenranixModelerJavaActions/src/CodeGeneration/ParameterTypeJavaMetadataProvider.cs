/*
 * Base for providers that map one ParameterType subclass T to Java metadata. IsFor is a type test
 * for T, and Create casts to T and delegates to CreateMetadata. Create throws InvalidCastException
 * on other types, so callers check IsFor first.
 */
using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.JavaActions.CodeGeneration {
    public abstract class ParameterTypeJavaMetadataProvider<T> : IParameterTypeJavaMetadataProvider
        where T : ParameterType {
        protected abstract IParameterTypeMetadata CreateMetadata(T parameterType);

        public bool IsFor(ParameterType parameterType) {
            return parameterType is T;
        }

        public IParameterTypeMetadata Create(ParameterType parameterType) {
            return CreateMetadata((T) parameterType);
        }
    }
}

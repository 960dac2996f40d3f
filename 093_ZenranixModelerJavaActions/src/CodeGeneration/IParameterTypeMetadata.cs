/*
 * Java-facing description of a parameter type: flags for object, object list, parameterized or
 * enumeration, plus entity, enumeration and Java type names.
 */
namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
    public interface IParameterTypeMetadata
    {
        bool IsConcreteObject { get; }
        bool IsConcreteObjectList { get; }
        bool IsParameterizedType { get; }
        string EntityName { get; }
        bool IsEnumeration { get; }
        string EnumerationName { get; }
        string JavaType { get; }
        string JavaProxyType { get; }
    }
}

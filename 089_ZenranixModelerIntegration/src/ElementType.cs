/*
 * Kinds of element in a mapping schema tree; Undefined is the default value.
 */
namespace Zenranix.Modeler.Integration
{
    public enum ElementType
    {
        Undefined,
        Inheritance,
        Choice,
        Object,
        Value,
        Sequence,
        All,
        Array,
        Wrapper,
    }
}

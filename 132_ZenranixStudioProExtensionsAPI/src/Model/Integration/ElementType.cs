/*
 * Kind of data element; default(ElementType) is Undefined because it comes first.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Integration;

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
    Wrapper
}

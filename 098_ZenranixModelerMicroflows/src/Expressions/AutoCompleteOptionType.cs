/*
 * Thirteen kinds of expression autocomplete suggestion, implicitly numbered 0 through 12 in
 * declaration order.
 */
namespace Zenranix.Modeler.Microflows.Expressions
{
    public enum AutoCompleteOptionType
    {
        Variable,
        Association,
        Attribute,
        Enum,
        EnumValue,
        Empty,
        Entity,
        Entities,
        Unknown,
        Constant,
        RuntimeToken,
        Function,
        Operator
    }
}

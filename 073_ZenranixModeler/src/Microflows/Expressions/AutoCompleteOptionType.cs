/*
 * Categories of auto-complete options in expressions, including Unknown and Empty alongside
 * variables, functions and operators.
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

/*
 * Five kinds of simple value used in the debugger namespace.
 */
namespace Zenranix.Modeler.Microflows.Debugger
{
    public enum SimpleValueType
    {
        Variable,
        Attribute,
        Reference,
        ReferenceSet,
        Placeholder
    }
}

/*
 * Callable parameter directions. In, Out and Inout share the values of IN, OUT and INOUT, so each
 * pair compares equal.
 */
namespace Zenranix.DatabaseConnector.Library.Enums
{
    public enum CallableParameterModes
    {
        UNKNOWN = 0,
        IN = 1,
        OUT = 2,
        INOUT = 3,
        RetVal = 4,

        In = IN,
        Out = OUT,
        Inout = INOUT
    }
}

/*
 * Six levels ordered from Trace=0 to Critical=5, so comparing the numeric values follows
 * declaration order.
 */
namespace Zenranix.Modeler.Microflows.Actions {
    public enum LogLevel {
        Trace,
        Debug,
        Info,
        Warning,
        Error,
        Critical
    }
}

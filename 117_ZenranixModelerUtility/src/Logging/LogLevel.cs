/*
 * Severity levels, lowest first; Warning equals Warn, so Error is 4.
 */
namespace Zenranix.Modeler.Utility.Logging
{
    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Warning = Warn,
        Error,
        Fatal
    }
}

/*
 * Six log levels, listed alphabetically rather than by severity.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model
{
    public enum LogLevelType
    {
        Critical,
        Debug,
        Error,
        Info,
        Trace,
        Warning
    }
}

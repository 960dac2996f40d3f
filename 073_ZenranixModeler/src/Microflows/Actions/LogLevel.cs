/*
 * Log levels whose values rise from Trace at zero to Critical at five.
 */
namespace Zenranix.Modeler.Microflows.Actions
{
	public enum LogLevel
	{
		Trace,
		Debug,
		Info,
		Warning,
		Error,
		Critical,
	}
}

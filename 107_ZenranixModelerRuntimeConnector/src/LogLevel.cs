/*
 * Log levels from Trace up to Critical, plus NoLogging; each has a localizable label with a "Log
 * level" context.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.RuntimeConnector;

public enum LogLevel
{
	[LocalizableDescription("&Trace", "Log level")] Trace,
	[LocalizableDescription("&Debug", "Log level")] Debug,
	[LocalizableDescription("&Info", "Log level")] Info,
	[LocalizableDescription("&Warning", "Log level")] Warning,
	[LocalizableDescription("&Error", "Log level")] Error,
	[LocalizableDescription("&Critical", "Log level")] Critical,
	/// <summary>
	/// Declared last, so its numeric value (6) is the highest.
	/// </summary>
	[LocalizableDescription("&No logging", "Log level")] NoLogging
}

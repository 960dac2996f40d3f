/*
 * Signature of a callback that takes one log message and its level.
 */
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.WebUI.JSEngine.Execution
{
	internal delegate void LogMessageDelegate(LogLevel logLevel, string message);
}

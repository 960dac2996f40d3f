using System;

namespace Zenranix.Modeler.RuntimeConnector;

/// <summary>
/// One line of the server's log, as streamed by the server (one JSON object per line).
/// </summary>
public class LogLine
{
	public LogLevel Level { get; set; }

	public DateTime TimeStamp { get; set; }

	/// <summary>
	/// The log node (category) the line was written to.
	/// </summary>
	public string Node { get; set; }

	public string Message { get; set; }

	/// <summary>
	/// The cause (exception details) of the line; empty when there is none.
	/// </summary>
	public string Cause { get; set; }
}

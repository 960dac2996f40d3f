/*
 * Exception with a fixed message that carries the server log passed to its constructor.
 */
using System;

namespace Zenranix.Modeler.RuntimeConnector;

public class UnableToStartServerException : ApplicationException
{
	public UnableToStartServerException(string serverLog) : base("Unable to start server")
	{
		ServerLog = serverLog;
	}

	public string ServerLog { get; private set; }
}

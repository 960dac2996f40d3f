using System;

namespace Zenranix.Modeler.RuntimeConnector;

/// <summary>
/// A failed request to the server's admin interface: either the server answered with an error
/// (IsServerError, with its message, cause and stack trace) or the request itself failed (the
/// failure is the inner exception).
/// </summary>
public class RALMETIXException : Exception
{
	public RALMETIXException(string message) : base(message)
	{
	}

	public RALMETIXException(string requestActionName, Exception innerException)
		: base($"The request '{requestActionName}' to the server failed: {innerException.Message}", innerException)
	{
		RequestActionName = requestActionName;
	}

	public RALMETIXException(string requestActionName, int result, string serverMessage, string serverCause, string serverStackTrace)
		: base($"The server could not complete the request '{requestActionName}' (result {result}): {serverMessage}")
	{
		IsServerError = true;
		RequestActionName = requestActionName;
		Result = result;
		ServerMessage = serverMessage;
		ServerCause = serverCause;
		ServerStackTrace = serverStackTrace;
	}

	public bool IsServerError { get; }

	public string RequestActionName { get; }

	public int Result { get; }

	public string ServerMessage { get; }

	public string ServerCause { get; }

	public string ServerStackTrace { get; }
}

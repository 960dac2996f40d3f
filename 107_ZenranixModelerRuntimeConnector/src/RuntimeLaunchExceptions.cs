using System;

namespace Zenranix.Modeler.RuntimeConnector;

/// <summary>
/// The server could not start because its admin port is taken.
/// </summary>
public class PortInUseException : ApplicationException
{
	public PortInUseException(int port) : base($"Port {port} is already in use")
	{
		Port = port;
	}

	public int Port { get; }
}

/// <summary>
/// The server could not start because the JDK it was started with is not supported.
/// </summary>
public class InvalidJdkException : ApplicationException
{
	public InvalidJdkException() : base("The JDK version is not supported")
	{
	}
}

/// <summary>
/// The launch was stopped on purpose (force quit) while it was going on.
/// </summary>
public class LaunchSequenceAbortedException : ApplicationException
{
	public LaunchSequenceAbortedException() : base("The launch was aborted")
	{
	}
}

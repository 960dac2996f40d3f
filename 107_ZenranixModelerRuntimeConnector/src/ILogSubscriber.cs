/*
 * A log source that raises one event per received line and another on disconnect.
 */
using System;

namespace Zenranix.Modeler.RuntimeConnector;

public interface ILogSubscriber
{
	string Name { get; }

	event Action<LogLine> LogLineReceived;
	event Action LoggingDisconnected;

	void StartListening();
}

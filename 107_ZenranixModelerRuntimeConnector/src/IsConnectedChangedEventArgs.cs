/*
 * Carries the new connection state when the connection state changes.
 */
using System;

namespace Zenranix.Modeler.RuntimeConnector;

public class IsConnectedChangedEventArgs : EventArgs
{
	public IsConnectedChangedEventArgs(bool isConnected)
	{
		IsConnected = isConnected;
	}

	public bool IsConnected { get; }
}

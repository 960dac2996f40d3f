/*
 * Builds a TCP JSON log subscriber named by its class name plus a new GUID, keeping names
 * distinct.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.RuntimeConnector;

[Service]
public class TcpJsonLogSubscriberFactory : ILogSubscriberFactory
{
	public ILogSubscriber CreateSubscriber() => new TcpJsonLogSubscriber($"{nameof(TcpJsonLogSubscriber)}-{Guid.NewGuid()}");
}

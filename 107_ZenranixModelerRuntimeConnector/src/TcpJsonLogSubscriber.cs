using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json;

namespace Zenranix.Modeler.RuntimeConnector;

/// <summary>
/// Receives the server's log as newline-separated JSON over one loopback TCP connection, accepting
/// a single client only.
/// </summary>
public class TcpJsonLogSubscriber : ILogSubscriber
{
	private string name;
	public string Name => name;
	public IPAddress Address => IPAddress.Loopback;
	public int Port { get; private set; }

	private readonly ILogger logger = LogManager.GetCurrentClassLogger();

	public TcpJsonLogSubscriber(string subscriberName)
	{
		name = subscriberName;
		// No-op handlers let the events be raised without a null check when nobody has subscribed.
		LogLineReceived = delegate { };
		LoggingDisconnected = delegate { };
	}

	public event Action<LogLine> LogLineReceived;
	public event Action LoggingDisconnected;

	public void StartListening()
	{
		// Port 0 lets the OS pick a free port; the chosen one is read back into Port once
		// listening has started.
		var tcpListener = new TcpListener(new IPEndPoint(Address, 0));
		tcpListener.Start();
		// The accept is queued before Port is published, so a client told the port can connect
		// straight away.
		tcpListener.BeginAcceptTcpClient(HandleConnection, tcpListener);
		Port = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
		logger.Debug("[{0}] Adding TCP log subscriber listening on port {1}.", name, Port);
	}

	/// <summary>
	/// Read log lines from the given stream as line-seperated json data
	/// </summary>
	private void StreamLog(Stream stream)
	{
		using var reader = new StreamReader(stream);
		string line;
		while ((line = reader.ReadLine()) != null)
		{
			// One JSON object per line; a malformed line throws out of the read loop and ends the
			// connection.
			var logLine = JsonConvert.DeserializeObject<LogLine>(line);
			if (logger.IsDebugEnabled)
			{
				logger.Debug("[{0}] Received log line: {1} {2} {3} {4}", name, logLine.TimeStamp, logLine.Level, logLine.Node, logLine.Message);
			}
			// Raised on the accept callback's thread, not the UI thread.
			LogLineReceived(logLine);
		}
	}

	private void HandleConnection(IAsyncResult asyncResult)
	{
		var tcpListener = (TcpListener)asyncResult.AsyncState;
		try
		{
			// Runtime connected to us, we can listen no longer for new connections
			// We don't want accept another connection, because the log can only be used by one subscriber
			using var client = tcpListener.EndAcceptTcpClient(asyncResult);
			try
			{
				// Stopping the listener after the first accept refuses any second connection;
				// failures while stopping are ignored.
				tcpListener.Stop();
			}
			catch { }

			StreamLog(client.GetStream());
		}
		catch (IOException)
		{
		}
		catch (JsonException)
		{
		}
		finally
		{
			logger.Debug("[{0}] Logging disconnected.", name);
			// Raised however the stream ended: normal close, IOException or any other exception.
			LoggingDisconnected();
		}
	}
}

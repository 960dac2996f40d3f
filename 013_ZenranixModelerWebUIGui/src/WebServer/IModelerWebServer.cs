/*
 * Declares a server exposing its port and URL, and handlers that each declare a prefix and handle
 * HttpListener requests.
 */
using System.Net;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Gui.WebServer
{
	[RegisterAll]
	public interface IModelerWebServerHandler
	{
		string Prefix { get; }
		void Handle(HttpListenerRequest request, HttpListenerResponse response);
	}

	public interface IModelerWebServer
	{
		int Port { get; }
		string Url { get; }
	}
}

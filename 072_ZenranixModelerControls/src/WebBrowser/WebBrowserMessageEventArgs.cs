/*
 * Carries one message from the page as name, JSON payload and channel; a null channel becomes an
 * empty string, the default channel of PostMessage.
 */
using System;
using System.Text.Json.Nodes;

namespace Zenranix.Modeler.Controls.WebBrowser
{
	public class WebBrowserMessageEventArgs : EventArgs
	{
        public WebBrowserMessageEventArgs(string message, JsonObject data, string? channelID)
        {
            Message = message;
            ChannelID = channelID ?? string.Empty;
            Data = data;
        }

        public string Message { get; }
        public string ChannelID { get; }
        public JsonObject Data { get; }
	}
}

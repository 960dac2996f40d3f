using System.Text.Json;

namespace Zenranix.Modeler.Controls.WebBrowser;

/// <summary>
/// Record for sending the messages over the channel with the channelID, message, data and serializer options.
/// </summary>
record MessageInformation(string channelID, string message, object data, JsonSerializerOptions options);

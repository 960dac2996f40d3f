using System.Text.Json.Serialization;

namespace Zenranix.DataImporter.Implementations.PostMessageProcessor
{
    /// <summary>
    /// A message from the web page: {"command": {"code": "EntityValidate", "message": "..."}}.
    /// </summary>
    internal class PostMessageCommandRequest
    {
        [JsonPropertyName("command")]
        public PostMessageCommand Command { get; set; }
    }
}

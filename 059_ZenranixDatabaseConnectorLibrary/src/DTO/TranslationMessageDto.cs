/*
 * A message code plus named string values. Newtonsoft attributes serialize them as messageCode and
 * messageData, whatever the property names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class TranslationMessageDto
    {
        [JsonProperty("messageCode")]
        public string MessageCode { get; set; } = string.Empty;

        [JsonProperty("messageData")]
        public Dictionary<string, string> MessageData { get; set; } = new Dictionary<string, string>();
    }
}

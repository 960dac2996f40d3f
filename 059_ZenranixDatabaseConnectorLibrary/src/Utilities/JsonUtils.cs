/*
 * JSON helpers that read DTOs with Newtonsoft.Json and write client responses with
 * System.Text.Json. The JsonObject overloads render the node to text and reparse it with
 * Newtonsoft, so Newtonsoft attributes on the DTOs govern reading, while ConvertToCamelCaseJson
 * follows only System.Text.Json rules.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Utilities;
using Newtonsoft.Json;

namespace Zenranix.DatabaseConnector.Library.Utilities
{
    public static class JsonUtils
    {
        public static ActivityInputDto GetActivityInputDTO(JsonObject aJsonObject)
        {
            return DeserializeObject<ActivityInputDto>(aJsonObject.ToJsonString());
        }

        public static PopupMessageDto GetPopupMessageDTO(string aPopupMessageJosn)
        {
            return DeserializeObject<PopupMessageDto>(aPopupMessageJosn);
        }

        public static DatabaseConfigurationDto GetDatabaseConfigurationDTO(string aConnectionJson)
        {
            return DeserializeObject<DatabaseConfigurationDto>(aConnectionJson);
        }

        public static T DeserializeObject<T>(string aJsonMessage)
        {
            // A null input returns default(T), which is null for the DTO classes, without reaching
            // the parser.
            return aJsonMessage == null ? default(T) : JsonConvert.DeserializeObject<T>(aJsonMessage);
        }

        /// <summary>
        /// Extension on any object; a null object gives null instead of the text null.
        /// </summary>
        public static string GetJson(this object aObject) {
            return aObject == null ? null : JsonConvert.SerializeObject(aObject);
        }
        
        public static DatabaseConfigurationDto GetDatabaseConfigurationDTO(JsonObject aJsonObject)
        {
            return GetDatabaseConfigurationDTO(aJsonObject.ToJsonString());
        }
        /// <summary>
        /// This method serializes the object into indented camel case json for the client side.
        /// </summary>
        public static string ConvertToCamelCaseJson<T>(T aResponseDto)
        {
            // New options are built per call, and property names become camelCase, so IsSuccess is
            // written as isSuccess in indented output.
            var jsonSerializerOptions = new JsonSerializerOptions()
            {
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                WriteIndented = true
            };
            return System.Text.Json.JsonSerializer.Serialize(aResponseDto, jsonSerializerOptions);
        }
    }
}

/*
 * Thin wrappers over System.Text.Json with default options and over file reading. They turn JSON
 * text into configuration, import action and message service DTOs, and turn objects back into
 * JSON. Each helper that takes a string returns null for null input instead of throwing.
 */
using System.IO;
using System.Text.Json;
using Zenranix.DataImporter.Implementations.DTO;

namespace Zenranix.DataImporter.Implementations.Utils
{
    public static class JsonUtils
    {
        /// <summary>
        /// Default serializer options are used, so property name matching is case-sensitive.
        /// </summary>
        public static ConfigurationDto GetConfigurationDTO(string aJson)
        {
            if (aJson != null)
            {
                return JsonSerializer.Deserialize<ConfigurationDto>(aJson);
            }

            return null;
        }

        public static string GetJson(object aObject)
        {
            if (aObject != null)
            {
                return JsonSerializer.Serialize(aObject);
            }

            return null;
        }

        /// <summary>
        /// Reads the whole file at once. A missing file makes File.ReadAllText throw before any
        /// parsing happens.
        /// </summary>
        public static ConfigurationDto JsonToConfigurationDTO(string aPath)
        {
            var aJsonFile = File.ReadAllText(aPath);
            return GetConfigurationDTO(aJsonFile);
        }

        /// <summary>
        /// The using block closes the reader even when reading throws.
        /// </summary>
        public static string ReadJsonFromFile(string aPath)
        {
            string mappingInformation;
            using (var reader = new StreamReader(aPath))
            {
                mappingInformation = reader.ReadToEnd();
            }

            return mappingInformation;
        }

        public static ImportExcelDataActionDto GetImportExcelDataActionDTO(string aJson)
        {
            if (aJson != null)
            {
                return JsonSerializer.Deserialize<ImportExcelDataActionDto>(aJson);
            }

            return null;
        }

        public static MessageServiceDto GetMessageServiceDTO(string aJson)
        {
            if (aJson != null)
            {
                return JsonSerializer.Deserialize<MessageServiceDto>(aJson);
            }

            return null;
        }
    }
}

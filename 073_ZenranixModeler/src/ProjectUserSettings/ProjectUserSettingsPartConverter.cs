/*
 * Turns a JSON object into one of the project user settings parts made by the injected factories,
 * and never writes. ReadJson loads the object and asks DeserializeType for the CLR type named by
 * its "type" property. If that type can't be loaded, DeserializeType looks for a part class whose
 * OldTypeNameAttribute matches the name. A fresh instance from the matching factory is then filled
 * from the same JSON. A type that can't be resolved is logged as an error and read as null rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.ProjectUserSettings
{
    internal class ProjectUserSettingsPartConverter : JsonConverter<IProjectUserSettingsPart>
    {
        /// <summary>
        /// Enumerated anew on every read; each pass calls Create on every factory, so instances are
        /// built only to compare their runtime types.
        /// </summary>
        private readonly IEnumerable<IProjectUserSettingsPartFactory> settingsPartFactories;
        private readonly ILogger logger;

        public ProjectUserSettingsPartConverter(ILogManager logManager, IEnumerable<IProjectUserSettingsPartFactory> settingsPartFactories)
        {
            this.settingsPartFactories = settingsPartFactories;
            logger = logManager.GetCurrentClassLogger();
        }

        public override IProjectUserSettingsPart ReadJson(JsonReader reader, Type objectType, IProjectUserSettingsPart existingValue, bool hasExistingValue,
            JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                // No project user setting was loaded.
                return null;
            }

            JObject jObject = JObject.Load(reader);

            var deserializeTypeResult = DeserializeType(jObject);
            // A missing or unknown type is logged and yields a null part instead of an exception.
            if (deserializeTypeResult.Failed)
            {
                logger.Log(LogLevel.Error, deserializeTypeResult.ErrorMessage);
                return null;
            }
            Type type = deserializeTypeResult.Value;

            // Each factory makes a new instance, and the one whose runtime type equals the
            // resolved type is kept; when none matches, result stays null and null is returned
            // unpopulated.
            IProjectUserSettingsPart result = settingsPartFactories.Select(f => f.Create())
                .SingleOrDefaultSafe(p => p.GetType() == type);

            if (result != null)
            {
                // JObject.Load already consumed the original reader, so a second reader over the
                // loaded object fills the new instance's properties.
                serializer.Populate(jObject.CreateReader(), result);
            }

            return result;
        }

        private Result<Type> DeserializeType(JObject jObject)
        {
            var typeToken = jObject["type"];
            if (typeToken == null)
            {
                return Result.Failure<Type>("The json representation of the settings part must contain a 'type' property.");
            }

            try
            {
                return typeToken.ToObject<Type>();
            }
            catch (JsonSerializationException)
            {
                // Keeps only the text before the first comma, so an assembly-qualified value such
                // as "A.B, C" becomes "A.B"; a token that is not a string gives null.
                var typeName = ((typeToken as JValue)?.Value as string)?.Split(',').FirstOrDefault();
                if (!string.IsNullOrEmpty(typeName))
                {
                    foreach (var projectUserSettingsPart in settingsPartFactories.Select(factory => factory.Create()))
                    {
                        // inherit is false, so only attributes declared on the part's own class
                        // are matched.
                        var attributes = projectUserSettingsPart.GetType().GetCustomAttributes(false).OfType<OldTypeNameAttribute>();

                        if (attributes.Any(attribute => attribute.OldTypeName == typeName))
                        {
                            return projectUserSettingsPart.GetType();
                        }
                    }
                }

                // Null means the token held no string; an empty or unmatched name gets the
                // "removed" message, which quotes that name.
                return typeName == null
                    ? Result.Failure<Type>("Could not determine type of project user settings part.")
                    : Result.Failure<Type>($"The type: '{typeName}' has been removed, cannot deserialize project user settings part. It will be removed.");
            }
        }

        /// <summary>
        /// With CanWrite false, Json.NET writes parts without this converter, so WriteJson is not
        /// reached through normal serialization.
        /// </summary>
        public override bool CanWrite { get { return false; } }
        public override void WriteJson(JsonWriter writer, IProjectUserSettingsPart value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}

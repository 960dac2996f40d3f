/*
 * A Newtonsoft converter for properties typed OpenApiJsonSchema. On write, a NewtonsoftJsonSchema
 * is unwrapped to its inner JSchema, an inline Schema is serialized as it is, and any other value
 * writes nothing. On read, the object is loaded first. If its "type" field converts to the file
 * parameter type, a new file Schema is returned. Otherwise a JSchema is populated from the object
 * and wrapped.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Integration.JsonSchema;

namespace Zenranix.Modeler.Integration.OpenApi;

public class JsonSchemaConverter : JsonConverter
{
	public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
	{
		if (value is NewtonsoftJsonSchema jsonSchema)
		{
			serializer.Serialize(writer, jsonSchema.JSchema);
		}
		else if (value is Schema inlineSchema)
		{
			serializer.Serialize(writer, inlineSchema);
		}
	}

	public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
	{
		JObject jObject = JObject.Load(reader);
		if (jObject.TryGetValue("type", out var parameterTypeToken) && parameterTypeToken.ToObject<ParameterType>() == Schema.FileSchema.Type)
		{
			return Schema.FileSchema;
		}
		JSchema jSchema = new JSchema();
		serializer.Populate(jObject.CreateReader(), jSchema);
		return new NewtonsoftJsonSchema
		{
			JSchema = jSchema
		};
	}

	public override bool CanConvert(Type objectType)
	{
		// Because the check runs from objectType's side, base types such as OpenApiJsonSchema or
		// object also return true.
		return objectType.IsAssignableFrom(typeof(NewtonsoftJsonSchema)) || objectType.IsAssignableFrom(typeof(Schema));
	}
}

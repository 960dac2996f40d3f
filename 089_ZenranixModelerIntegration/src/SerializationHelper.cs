/*
 * Wraps Newtonsoft.Json with one fixed set of settings. Serialize writes null as "{}", and
 * Deserialize reads "{}" or empty text back as default(T), so a null value survives a round trip.
 */
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration
{
  public static class SerializationHelper
  {
    private const string EMPTY_JSON_OBJECT = "{}";

    public static string Serialize(object value)
    {
      if (value == null)
        return EMPTY_JSON_OBJECT;

      return JsonConvert.SerializeObject(value, Formatting.Indented, GetGlobalSerializerSettings());
    }

    public static T Deserialize<T>(string jsonString)
    {
      if (string.IsNullOrEmpty(jsonString))
        return default(T);

      if (string.CompareOrdinal(jsonString, EMPTY_JSON_OBJECT) == 0)
        return default(T);

      return JsonConvert.DeserializeObject<T>(jsonString, GetGlobalSerializerSettings());
    }

    private static JsonSerializerSettings GetGlobalSerializerSettings()
    {
      // Creates new settings on each call: unknown JSON members, default values and nulls are
      // skipped, and reference loops are left out instead of throwing.
      return new JsonSerializerSettings()
        {
          MissingMemberHandling = MissingMemberHandling.Ignore,
          DefaultValueHandling = DefaultValueHandling.Ignore,
          ReferenceLoopHandling =
            ReferenceLoopHandling.Ignore,
          PreserveReferencesHandling = PreserveReferencesHandling.None,
          NullValueHandling = NullValueHandling.Ignore,
        };
    }
  }
}

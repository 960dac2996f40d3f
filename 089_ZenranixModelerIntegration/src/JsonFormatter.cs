/*
 * Reformats JSON text with indentation through Json.NET. IsBeautified is true only when the text
 * already matches its own indented reformatting exactly.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Integration
{
    public static class JsonFormatter
    {
        public static string Beautify(string json)
        {
            dynamic unknownObject = JsonConvert.DeserializeObject(json);
            var formattedJson = JsonConvert.SerializeObject(unknownObject, Formatting.Indented);

            return formattedJson;
        }

        public static bool IsBeautified(string json)
        {
            return json == Beautify(json);
        }
    }
}

/*
 * Adds an xml object holding a name to a schema's extension data, and does nothing when the name
 * is null or empty.
 */
using Zenranix.Modeler.Utility;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Integration.JsonSchema;

namespace Zenranix.Modeler.Integration.JsonSchema
{
    public static class JSchemaExtensions
    {
        public static void AddXmlName(this JSchema schema, string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                schema.ExtensionData.Add("xml", 
                    new JObject(
                        new JProperty("name", name)));
            }
        }
    }
}

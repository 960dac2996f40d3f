using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Integration.JsonSchema
{
    /// <summary>
    /// Validates JSON against a <see cref="JSchema"/>; the validation itself is done by NJsonSchema.
    /// </summary>
    public static class JSchemaValidation
    {
        public static bool IsValid(this JToken json, JSchema schema, out IList<string> errorMessages)
        {
            var validator = NJsonSchema.JsonSchema.FromJsonAsync(schema.ToString()).GetAwaiter().GetResult();
            errorMessages = validator.Validate(json).Select(error => error.ToString()).ToList();
            return errorMessages.Count == 0;
        }
    }
}

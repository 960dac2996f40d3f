/*
 * Turns a request body into the payload text to send. String bodies are resolved against their
 * operation's parameters, JSON bodies pass through, implicit-mapping bodies use their test value,
 * and any other subtype throws NotSupportedException.
 */
using System;

namespace Zenranix.Modeler.Integration
{
    public static class BodyExtensions
    {
        public static string GetRequestPayload(this Body body)
        {
            // For a string body, the body's container is the method and the method's container
            // supplies the parameters that fill the template.
            return body switch
            {
                StringBody stringBody => stringBody.ValueTemplate.ResolvedValue(stringBody.Container.Container.Parameters),
                JsonBody jsonBody => jsonBody.Value,
                ImplicitMappingBody imb => imb.TestValue.GetValue(),
                _ => throw new NotSupportedException("Unsupported body type: " + body.GetType().Name),
            };
        }
    }
}

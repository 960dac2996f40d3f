/*
 * Writes a "RequestHandlers" JSON array into a project's metadata, with one object per URL prefix
 * giving its name, whether it starts enabled, and whether it must match exactly. The public method
 * writes only a property name and an array, so the caller must already have a JSON object open.
 * The private helper writes each entry.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    [Service]
    [Export(typeof(IMetadataWriter))]
    internal class IntegrationMetadataWriter : IMetadataWriter
    {
        [UsedImplicitly]
        public IntegrationMetadataWriter()
        {
        }

        public void WriteMetadataProperties(IProject project, JsonWriter writer)
        {
            writer.WritePropertyName("RequestHandlers");
            writer.WriteStartArray();

            // Each service prefix starts enabled only when the project has at least one document
            // of the matching published-service type; its documentation prefix always starts
            // disabled.
            WriteRequestHandler(writer, "/ws/", project.GetDocuments<IPublishedServiceBase>(false, false).Any(), false);
            WriteRequestHandler(writer, "/ws-doc/", false, false);
            WriteRequestHandler(writer, "/rest/", project.GetDocuments<PublishedRestService>(false, false).Any(), false);
            WriteRequestHandler(writer, "/rest-doc/", false, false);
            WriteRequestHandler(writer, "/odata/", project.GetDocuments<IPublishedODataService>(false, false).Any(), false);
            WriteRequestHandler(writer, "/odata-doc/", false, false);
            // These last three keep the default isEnabled of true. Every entry in the list passes
            // matchExactly false.
            WriteRequestHandler(writer, "/api-doc/", matchExactly: false);
            WriteRequestHandler(writer, "/api/", matchExactly: false);
            WriteRequestHandler(writer, "/link/", matchExactly: false);

            writer.WriteEndArray();
        }

        private static void WriteRequestHandler(JsonWriter writer, string name, bool isEnabled = true, bool matchExactly = true)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("Name");
            writer.WriteValue(name);
            writer.WritePropertyName("DefaultEnabled");
            writer.WriteValue(isEnabled);
            writer.WritePropertyName("MatchExactly");
            writer.WriteValue(matchExactly);
            writer.WriteEndObject();
        }
    }
}

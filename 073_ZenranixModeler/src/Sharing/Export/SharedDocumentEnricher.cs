/*
 * Produces the enrichmentData.json text for a shared document. It postprocesses the document, then
 * writes an indented JSON object with the project's default language code and an "enrichments"
 * object. Every injected provider writes its own keyed entries into that object, in the order of
 * the injected sequence, so keys have to be distinct across providers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Sharing.Export
{
    [Service]
    internal class SharedDocumentEnricher : ISharedDocumentEnricher
    {
        private readonly IEnumerable<IEnrichmentDataProvider> providers;
        private readonly IPostprocessor postprocessor;

        public SharedDocumentEnricher([NotNull] IEnumerable<IEnrichmentDataProvider> providers, [NotNull] IPostprocessor postprocessor)
        {
            if (providers == null)
                throw new ArgumentNullException("providers");
            if (postprocessor == null)
                throw new ArgumentNullException("postprocessor");

            this.providers = providers;
            this.postprocessor = postprocessor;
        }

        public string GetEnrichmentData(INamedDocument document)
        {
            // Postprocessing runs before anything is read, so the JSON reflects the postprocessed
            // tree; this changes the caller's document.
            postprocessor.PostprocessElementTree(document);

            var defaultLanguageCode = document.GetProject().Settings.LanguageSettings.DefaultLanguageCode;

            var stringBuilder = new StringBuilder();
            using (var textWriter = new StringWriter(stringBuilder))
            using (var jsonWriter = new JsonTextWriter(textWriter))
            {
                jsonWriter.Formatting = Formatting.Indented;
                jsonWriter.WriteStartObject();

                jsonWriter.WriteProperty("defaultLanguageCode", defaultLanguageCode);

                // Providers write inside this object, so each must emit name/object pairs and
                // leave the writer balanced; with no providers it stays empty.
                jsonWriter.WritePropertyName("enrichments");
                jsonWriter.WriteStartObject();
                foreach (var provider in providers)
                    provider.WriteData(jsonWriter, document);
                jsonWriter.WriteEndObject();

                jsonWriter.WriteEndObject();
            }

            // Both writers are disposed before this point, so all output has been flushed into the
            // builder.
            return stringBuilder.ToString();
        }
    }
}

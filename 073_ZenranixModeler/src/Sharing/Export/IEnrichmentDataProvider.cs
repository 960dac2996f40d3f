/*
 * Contract for components that add JSON enrichment entries for a shared document.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Sharing.Export
{
    [RegisterAll]
    public interface IEnrichmentDataProvider
    {
        void WriteData(JsonWriter writer, INamedDocument document);
    }
}

/*
 * Declares writing a nanoflow as JSON through a JsonWriter; only the full write takes an export
 * context.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Actions {
    public interface INanoflowWriter {
        void WriteNanoflow(Nanoflow nanoflow, JsonWriter writer, IExportContext context);
        void WriteNanoflowOptionalParameters(Nanoflow nanoflow, JsonWriter writer);
    }
}

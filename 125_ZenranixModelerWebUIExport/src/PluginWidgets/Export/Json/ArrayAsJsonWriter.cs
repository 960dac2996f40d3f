/*
 * Hands out a JsAsJsonWriter for each array element. The JsonWriter places the commas itself, so
 * no element state is kept.
 */
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets.Export.Json
{
    internal class ArrayAsJsonWriter : IJsArrayWriter
    {
        private readonly JsonWriter writer;

        public ArrayAsJsonWriter(JsonWriter writer)
        {
            this.writer = writer;
        }

        public IJsWriter Element()
        {
            return new JsAsJsonWriter(this.writer);
        }
    }
}

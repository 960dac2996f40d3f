/*
 * Writes object content; each named property yields an IJsWriter or JsonWriter.
 */
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.PluginWidgets.Export
{
    public interface IJsObjectWriter
    {
        IJsWriter Property(string name);
        JsonWriter JsonProperty(string name);
    }
}

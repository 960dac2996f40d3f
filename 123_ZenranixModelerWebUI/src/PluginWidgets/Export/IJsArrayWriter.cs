/*
 * Writes array content; Element returns an IJsWriter for one element.
 */
namespace Zenranix.Modeler.WebUI.PluginWidgets.Export
{
    public interface IJsArrayWriter
    {
        IJsWriter Element();
    }
}

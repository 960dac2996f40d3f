/*
 * Handles requests under the "/inline-editor/" prefix, where the form loads Editor.html; serving
 * is left to the base class with the given resource manager.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebServer;

namespace Zenranix.Modeler.InlineEditor
{
    [Service]
    internal class InlineEditorWebServerHandler : AssemblyResourceWebServerHandler
    {
        public InlineEditorWebServerHandler(Utility.Resources.IResourceManager resourceManager) :
            base(resourceManager)
        {
        }
    
        public override string Prefix => "/inline-editor/";
    }
}

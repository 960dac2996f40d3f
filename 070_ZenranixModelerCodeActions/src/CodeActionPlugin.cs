/*
 * Declares a plugin, marked as a service, whose Init override does nothing.
 */
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions;

[Service]
public class CodeActionPlugin : PluginBase<CodeActionPlugin>
{
    public override void Init() { }
}

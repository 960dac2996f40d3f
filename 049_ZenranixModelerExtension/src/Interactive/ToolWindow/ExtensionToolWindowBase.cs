/*
 * Base class whose implementations supply the tool window view models to create.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Extension.Interactive.ToolWindow;

public abstract class ExtensionToolWindowBase
{
    public abstract IEnumerable<ToolWindowViewModel> CreateToolWindows();
}

/*
 * Base class whose implementations supply the toolbar button view models to create.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Extension.Interactive.Toolbar;

public abstract class ExtensionToolbarBase
{
    public abstract IEnumerable<ToolbarButtonViewModel> CreateToolbarButtons();
}

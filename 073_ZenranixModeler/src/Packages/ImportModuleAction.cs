/*
 * Whether an imported module is added as new or replaces an existing one, and Description holds
 * the text for each.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Packages
{
    public enum ImportModuleAction
    {
        [Description("Add as a new module")]
        Add,

        [Description("Replace existing module")]
        Replace
    }
}

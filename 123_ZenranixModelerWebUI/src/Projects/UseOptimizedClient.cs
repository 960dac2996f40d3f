/*
 * Three-way setting, No, Yes and MigrationMode, fixed at 0 to 2 with Description texts.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Projects
{
    public enum UseOptimizedClient
    {
        [Description("No")]
        No = 0,

        [Description("Yes")]
        Yes = 1,

        [Description("Migration mode")]
        MigrationMode = 2
    }
}

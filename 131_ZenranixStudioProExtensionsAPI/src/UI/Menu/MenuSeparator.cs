/*
 * Flags for where a separator goes; Both is After | Before, which is 3.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.UI.Menu;

[Flags]
public enum MenuSeparator
{
    None = 0,
    After = 1 << 0,
    Before = 1 << 1,
    Both = After | Before
}

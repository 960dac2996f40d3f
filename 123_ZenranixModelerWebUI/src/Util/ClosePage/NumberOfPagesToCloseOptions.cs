/*
 * Five page-closing choices with fixed values, None (0) through ClearHistory (4).
 */
namespace Zenranix.Modeler.WebUI.Util.ClosePage
{
    public enum NumberOfPagesToCloseOptions
    {
        None = 0,
        Single = 1,
        Multiple = 2,
        AllInStack = 3,
        ClearHistory = 4
    }
}

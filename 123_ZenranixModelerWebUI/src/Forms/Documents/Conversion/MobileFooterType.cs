/*
 * Enumerates the mobile footer kinds: none, a menu bar, or custom.
 */
namespace Zenranix.Modeler.WebUI.Forms.Documents.Conversion
{
    public enum MobileFooterType
    {
        None,
        MenuBar,
        Custom
    }
}

/*
 * Lists the navigation profile types. Desktop carries the description "Responsive" and
 * OfflinePhone carries "Offline device".
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Navigation
{
    public enum ProfileType
    {
        [Description("Responsive")]
        Desktop,
        Tablet,
        Phone,
        HybridTablet,
        HybridPhone,
        [Description("Offline device")]
        OfflinePhone,
        HybridPhone6,
        HybridTablet6
    }
}

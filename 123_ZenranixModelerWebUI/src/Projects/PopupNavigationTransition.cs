/*
 * Popup navigation transitions; each has a Description text, and explicit numbers keep values
 * fixed if members are reordered.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Projects
{
    public enum PopupNavigationTransition
    {
        [Description("Operating System Default")]
        SystemDefault = 0,

        [Description("Modal Presentation")]
        ModalPresentationIOS = 1,

        [Description("Bottom Sheet")]
        BottomSheetAndroid = 2
    }
}

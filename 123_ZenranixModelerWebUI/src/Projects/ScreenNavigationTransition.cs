/*
 * Screen navigation transitions; each has a Description text, and explicit numbers keep values
 * fixed if members are reordered.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Projects
{
    public enum ScreenNavigationTransition
    {
        [Description("Operating System Default")]
        SystemDefault = 0,

        [Description("Slide from right")]
        SlideFromRightIOS = 1,

        [Description("Scale from center")]
        ScaleFromCenterAndroid = 2
    }
}

/*
 * Defines the two UI color themes, Light and Dark, each tagged with a localizable description.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Theming
{
    public enum Theme
    {
        [LocalizableDescription("Light", "UI color theme")]
        Light,
        [LocalizableDescription("Dark", "UI color theme")]
        Dark
    }
}

/*
 * Holds the current theme and its opposite, which Init sets together. Before Init, both read as
 * Dark, the enum's default value.
 */
namespace Zenranix.Modeler.Theming
{
    public enum Theme
    {
        Dark,
        Light
    }

    public static class ThemeManager
    {
        public static Theme CurrentTheme { get; private set; }
        public static Theme AlternativeTheme { get; private set; }

        public static void Init(Theme theme)
        {
            CurrentTheme = theme;
            AlternativeTheme = CurrentTheme == Theme.Dark ? Theme.Light : Theme.Dark;
        }
    }
}

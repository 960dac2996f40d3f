/*
 * Maps the dark-theme flag to the theme name "Dark" or "Light".
 */
namespace Zenranix.DatabaseConnector.Extension.Utilities
{
    public class ThemeUtils
    {
        private const string THEME_DARK = "Dark";
        private const string THEME_LIGHT = "Light";

        public static string GetTheme(bool aIsDarkTheme)
        {
            return aIsDarkTheme ? THEME_DARK : THEME_LIGHT;
        }
    }
}

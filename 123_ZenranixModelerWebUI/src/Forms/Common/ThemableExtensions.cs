// The class and the inline style an element is exported with, written from their callers (the grid control bar
// buttons' tool export, the native page writer, the login text box): both are kept in the element's appearance.
namespace Zenranix.Modeler.WebUI.Forms.Common
{
    public static class ThemableExtensions
    {
        /// <summary>
        /// The element's own class followed by the classes of its design properties.
        /// </summary>
        public static string GetAllClasses(this IThemable element)
        {
            return element.Appearance?.GetResultingClassNames(true) ?? "";
        }

        public static string GetStyle(this IThemable element)
        {
            return element.Appearance?.Style ?? "";
        }
    }
}

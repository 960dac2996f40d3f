/*
 * Adds a validation shortcut for forms that are UIFrameworkForm instances; any other form makes
 * the cast throw.
 */
using System.Linq;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
    public static class UIFrameworkFormExtensions
    {
        public static bool ValidateProperties(this IUIFrameworkForm uiFrameworkForm)
        {
            // Select is lazy and FirstOrDefault stops at the first element, so only the first
            // UIFrameworkControl is validated; with none, the result is false.
            return ((UIFrameworkForm)uiFrameworkForm).Controls.OfType<UIFrameworkControl>().Select(control => control.ValidateProperties()).FirstOrDefault();
        }
    }
}

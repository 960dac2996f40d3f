/*
 * Gives the form spec's type name for a UIFrameworkDialog, and an empty string for any other form,
 * including null.
 */
namespace Zenranix.Modeler.UIFramework
{
    public static class UIFrameworkDialogUtils
    {
        public static string GetFormSpecName(this IUIFrameworkForm form)
        {
            if (form is not UIFrameworkDialog uiFrameworkDialog)
            {
                return string.Empty;
            }
            return uiFrameworkDialog.FormSpecType.Name;
        }
    }
}

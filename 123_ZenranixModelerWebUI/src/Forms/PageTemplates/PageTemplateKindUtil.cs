/*
 * Uses the suffix of a page name to decide which template kind applies, and can strip that suffix.
 * The checks are case-sensitive and run in order. Customer_Edit needs the Edit flag and cleans to
 * Customer, and Customer_Select needs the Select flag. Any other name needs GeneralPurpose and
 * stays unchanged.
 */
namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    static class PageTemplateKindUtil
    {
        private const string EDIT_SUFFIX = "_Edit";
        private const string SELECT_SUFFIX = "_Select";

        public static bool Matches(this PageTemplateKind templateKind, string pageName)
        {
            if (pageName.EndsWith(EDIT_SUFFIX))
            {
                return templateKind.HasFlag(PageTemplateKind.Edit);
            }
            if (pageName.EndsWith(SELECT_SUFFIX))
            {
                return templateKind.HasFlag(PageTemplateKind.Select);
            }
            return templateKind.HasFlag(PageTemplateKind.GeneralPurpose);
        }

        /// <summary>
        /// Only one suffix is removed, so A_Edit_Select becomes A_Edit.
        /// </summary>
        public static string CleanName(string pageName)
        {
            if (pageName.EndsWith(EDIT_SUFFIX))
            {
                return pageName.Substring(0, pageName.Length - EDIT_SUFFIX.Length);
            }
            if (pageName.EndsWith(SELECT_SUFFIX))
            {
                return pageName.Substring(0, pageName.Length - SELECT_SUFFIX.Length);
            }
            return pageName;
        }
    }
}

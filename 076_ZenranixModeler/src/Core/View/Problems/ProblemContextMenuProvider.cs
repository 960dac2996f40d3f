/*
 * Builds context-menu entries for a document object that has active errors or warnings. The
 * entries come in two forms: GetContextMenuItems yields menu models, and RegisterContextMenu
 * registers them into a task registry. Both produce nothing when both counts are zero. Otherwise
 * the entry title reports the counts, the icon is the error icon if any error exists and the
 * warning icon otherwise, and one action jumps to the error list.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Problems
{
    [Service]
    internal class ProblemContextMenuProvider : IProblemContextMenuProvider
    {
        private const string CATEGORY_NAME = "Error";
        private readonly LocalizableString andSeparator = " and ".I18n();
        private readonly IActiveProblemsManager activeProblemsManager;

        public ProblemContextMenuProvider(
            IActiveProblemsManager activeProblemsManager
            )
        {
            this.activeProblemsManager = activeProblemsManager;
        }

        public IEnumerable<MenuItemModel> GetContextMenuItems(IDocumentObject element)
        {
            var errorCount = activeProblemsManager.GetActiveProblemCount(element, ProblemSeverity.ERROR);
            var warningCount = activeProblemsManager.GetActiveProblemCount(element, ProblemSeverity.WARNING);

            // This is an iterator, so the counts are read when the caller enumerates it, not when
            // the method is called.
            if (errorCount == 0 && warningCount == 0) yield break; 
            
            // With 2 errors and 1 warning, both title elements are combined with the " and "
            // separator and the error icon is used. With 0 errors and 3 warnings, only the warning
            // element appears and the warning icon is used.
            yield return new SubMenuItemModel("Found {0}".I18n(GetProblemsMenuTitleElements(errorCount, warningCount).Separated(andSeparator)),
                    new ActionMenuItemModel("Go to Error List", 
                        () => activeProblemsManager.GoToProblemsFor(element)).EnumerateOne(), 
                errorCount > 0 ? EtoIcons.Error : EtoIcons.Warning);
            // A separator follows the problems submenu.
            yield return new SeparatorMenuItemModel(); 
        }

        public void RegisterContextMenu(IDocumentObject element, ITaskRegistry registry)
        {
            var errorCount = activeProblemsManager.GetActiveProblemCount(element, ProblemSeverity.ERROR);
            var warningCount = activeProblemsManager.GetActiveProblemCount(element, ProblemSeverity.WARNING);

            if (errorCount == 0 && warningCount == 0) return; 

            registry.RegisterCategory(CATEGORY_NAME, -100);

            // The title and icon follow the same rules as GetContextMenuItems.
            registry.RegisterMenu(CATEGORY_NAME, "Found {0}".I18n(GetProblemsMenuTitleElements(errorCount, warningCount).Separated(andSeparator)),
                    errorCount > 0 ? EtoIcons.Error : EtoIcons.Warning)
                .RegisterAction("Go to Error List", () => activeProblemsManager.GoToProblemsFor(element));
        }

        /// <summary>
        /// The error element is always yielded before the warning element, and a zero count yields
        /// nothing. Each count is passed both as the plural selector and as the value for {0}.
        /// </summary>
        private static IEnumerable<LocalizableString> GetProblemsMenuTitleElements(int errorCount, int warningCount)
        {
            if (errorCount > 0)
                yield return "{0} error".I18nPlural("{0} errors", errorCount, errorCount);
            if (warningCount > 0)
                yield return "{0} warning".I18nPlural("{0} warnings", warningCount, warningCount);
        }
    }
}

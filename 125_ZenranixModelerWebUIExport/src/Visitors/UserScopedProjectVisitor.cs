/*
 * Restricts the project walk to what one user role can see. An object whose visibility or allowed
 * roles exclude the role is pruned together with its children and referenced documents. So are
 * page references the role may not open.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using Zenranix.Modeler.WebUI.Native.Navigation;

namespace Zenranix.Modeler.WebUI.Export.Visitors
{
    public abstract class UserScopedProjectVisitor : ProjectVisitor
    {
        private readonly UserRoleIdentifier userRoleId;

        protected UserScopedProjectVisitor(UserRoleIdentifier userRoleId)
        {
            this.userRoleId = userRoleId;
        }

        protected override bool ShouldProcess(IDocumentObject obj)
        {
            if (!base.ShouldProcess(obj))
                return false;

            switch (obj)
            {
                // A null role list makes the comparison null rather than false, so pruning happens
                // only when a list exists and lacks the role.
                case IConditionallyVisible conditionallyVisible
                    when conditionallyVisible.GetConditionalVisibilityRoles()?.Contains(userRoleId) == false:
                    return false;

                case TableCell tableCell:
                    // A cell's visibility is judged solely by the row at its top index.
                    return tableCell.Container.Rows[tableCell.TopRowIndex].IsVisibleFor(userRoleId);

                case ClientAction clientAction
                    when clientAction.GetAllowedRoles()?.Contains(userRoleId) == false:
                    return false;

                // Page settings contained in a ShowPageAction skip this check and fall through to
                // true.
                case PageSettings pageSettings when !(pageSettings.Container is ShowPageAction):
                    return ShouldProcessPage(pageSettings.Page);

                case BottomBarItem bottomBarItem:
                    return ShouldProcessPage(bottomBarItem.Page);
            }

            return true;
        }

        /// <summary>
        /// A null page is pruned. When the project's security level is Undefined, every page
        /// passes; otherwise the role must be among the page's allowed user role ids.
        /// </summary>
        private bool ShouldProcessPage([CanBeNull] Page page)
        {
            return page != null && (
                page.GetProject().Security.SecurityLevel == SecurityLevel.Undefined
                || page.GetAllowedUserRoleIds().Contains(userRoleId));
        }
    }
}

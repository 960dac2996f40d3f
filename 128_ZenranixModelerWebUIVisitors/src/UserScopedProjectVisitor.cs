/*
 * Narrows the project walk to what one user role can reach. Objects hidden from the role, table
 * cells in rows it cannot see, client actions it may not run and pages it may not open are pruned
 * together with their subtrees. The base checks run first, so an object they reject is never
 * tested against roles.
 */
namespace Zenranix.Modeler.WebUI.Visitors
{
    using System.Linq;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Security;
    using Zenranix.Modeler.WebUI.Forms.Actions;
    using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
    using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
    using Zenranix.Modeler.WebUI.Forms.PageSettingss;
    using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;
    using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
    using Zenranix.Modeler.WebUI.Native.Navigation;
    using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable;

    public abstract class UserScopedProjectVisitor : ProjectVisitor
    {
        private readonly Zenranix.Modeler.Security.UserRoleIdentifier userRoleId;

        protected UserScopedProjectVisitor(Zenranix.Modeler.Security.UserRoleIdentifier userRoleId)
        {
            this.userRoleId = userRoleId;
        }

        protected override bool ShouldProcess(IDocumentObject obj)
        {
            if (!base.ShouldProcess(obj))
            {
                return false;
            }

            switch (obj)
            {
                // A null role list counts as visible to everyone. If this when clause fails,
                // matching goes on to the later cases, so an object that is both conditionally
                // visible and a client action gets both checks.
                case IConditionallyVisible conditionallyVisible when !(ConditionallyVisibleUtil.GetConditionalVisibilityRoles(conditionallyVisible)?.Contains(
                    this.userRoleId) ?? true):
                    return false;
                case TableCell tableCell:
                    // A cell that spans several rows is judged by its top row only.
                    return tableCell.Container.Rows[tableCell.TopRowIndex].IsVisibleFor(this.userRoleId);
                case ClientAction clientAction:
                    if (!(clientAction.GetAllowedRoles()?.Contains(this.userRoleId) ?? true))
                    {
                        return false;
                    }

                    break;
                // Page settings under a show-page action fall to the default case and are kept.
                // All others are pruned when the target page is missing or not allowed, so
                // ProjectVisitor never queues that page.
                case PageSettings pageSettings when !(pageSettings.Container is ShowPageAction):
                    return this.ShouldProcessPage(pageSettings.Page);
                case BottomBarItem bottomBarItem:
                    return this.ShouldProcessPage(bottomBarItem.Page);
                default:
                    break;
            }

            return true;
        }

        private bool ShouldProcessPage([CanBeNull] Page page)
        {
            // Under security level CheckNothing every existing page passes whatever the roles; a
            // null page never passes.
            return (page != null) && ((page.GetProject().Security.SecurityLevel ==
                Modeler.Projects.Security.SecurityLevel.CheckNothing) ||
                page.GetAllowedUserRoleIds().Contains(this.userRoleId));
        }
    }
}

/*
 * Restricts the project walk to what one user role can reach. ShouldProcess rejects objects hidden
 * from that role. A rejected object is neither processed nor descended into, so the pages,
 * microflows and children it refers to are reached only through other paths.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.CrossCuttingConcerns;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;

namespace Zenranix.Modeler.WebUI.Visitors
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
      {
        return false;
      }

      var visibleObj = obj as IConditionallyVisible;

      if (visibleObj != null)
      {
        var conditionalVisibilityRoles = visibleObj.GetConditionalVisibilityRoles();

        // A null role list means that visibility is not limited by role.
        if (conditionalVisibilityRoles != null && !conditionalVisibilityRoles.Contains(userRoleId))
        {
          return false;
        }
      }

      var tableCell = obj as Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables.TableCell;

      if (tableCell != null)
      {
        // A cell follows the visibility of the row it starts in. This result is returned directly,
        // so the checks below do not apply to cells.
        return tableCell.Container.Rows[tableCell.TopRowIndex].IsVisibleFor(userRoleId);
      }

      var microflowAction = obj as Zenranix.Modeler.WebUI.Forms.Actions.CallMicroflowClientAction;

      if (microflowAction != null)
      {
        var microflow = microflowAction.MicroflowSettings.MicroflowId.ApplyResolve(obj);
        // Under SecurityLevel.CheckNothing every role may call the microflow. Otherwise the role
        // must be among its allowed roles, and a microflow that does not resolve counts as not
        // reachable.
        return microflow != null && (microflow.GetProject().Security.SecurityLevel == SecurityLevel.CheckNothing || microflow.GetAllowedUserRoleIds().Contains(userRoleId));
      }

      var pageSettings = obj as PageSettings;

      // Page settings inside a show page action are not filtered here.
      if (pageSettings != null && !(pageSettings.Container is ShowPageAction))
      {
        var page = pageSettings.PageId.ApplyResolve(obj);
        return page != null && (page.GetProject().Security.SecurityLevel == SecurityLevel.CheckNothing || page.GetAllowedUserRoleIds().Contains(userRoleId));
      }

      return true;
    }
  }
}

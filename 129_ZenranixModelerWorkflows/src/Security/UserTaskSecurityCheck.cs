/*
 * Project check that, at the CheckEverything level with security checking on and no earlier
 * errors, runs a security visitor over user task pages for each checked user role. A page is
 * visited only for tasks that allow that role, and the trace marks the task's Page property as the
 * location to report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Export.Security;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.Security
{
    [Service]
    internal class UserTaskSecurityCheck : IProjectCheck
    {
        public int Weight
        {
            get { return 999; }
        }

        // The check keeps no state between runs, so a closed project leaves nothing to clear.
        public void OnProjectClosed()
        {
        }

        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            if (problems.HasErrors || project.Security.SecurityLevel != SecurityLevel.CheckEverything || !project.Security.CheckSecurity)
                return;

            // The task list is built once and reused for every role.
            List<UserTask> userTasks = project.GetAllStorageObjects<UserTask>().ToList();
            foreach (IUserRole userRole in project.Security.UserRoles.Where(u => u.CheckSecurity))
            {
                // A new visitor is made for each role, so the walk for one role is separate from
                // the walk for the next.
                var visitor = new SecurityCheckVisitor(userRole, problems, cancellationToken);
                userTasks.ForEach(userTask =>
                {
                    Page page = userTask.Page;
                    // Allowed user roles are derived from the task's module roles on each call.
                    if (userTask.GetAllowedUserRoleIds().Contains(userRole.Identifier))
                        visitor.Visit(page, new Zenranix.Modeler.WebUI.Visitors.ObjectVisitor.Trace().With(new Zenranix.Modeler.WebUI.Visitors.ObjectVisitor.Trace.ImportantLocationMarker(userTask, "Page")));
                });
            }
        }
    }
}

/*
 * For each user role marked for checking, runs a SecurityCheckVisitor from the places a user can
 * enter the app: each navigation profile's entry point and, under strict URL checking, each page
 * and microflow that has a URL and allows the role. The visitor reports into the shared problems
 * collection, and a new visitor is created for each role. The check does nothing when errors
 * already exist or when security is not fully enabled.
 */
using System;
using System.Linq;
using System.Threading;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Visitors;

namespace Zenranix.Modeler.WebUI.Export.Security
{
    [Service]
    class SecurityCheck : IProjectCheck
    {
        public int Weight => 999;

        public void Check(Core.IProject project, ProjectChanges? changes, IProblems problems, CancellationToken cancellationToken)
        {
            // Skipped when earlier checks reported errors, when the security level is anything
            // other than CheckEverything, or when the project turns the security check off.
            if (problems.HasErrors || project.Security.SecurityLevel != SecurityLevel.CheckEverything || !project.Security.CheckSecurity)
            {
                return;
            }

            var navigation = project.GetNavigation();
            // Only documents with a non-empty URL are kept, since these can be opened directly;
            // the lists are built once and reused for every role.
            var pages = project.GetDocuments<Page>(ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.Both).Where(page => page.Url.Length > 0).ToList();
            var microflows = project.GetDocuments<Microflow>(ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.Both).Where(microflow => microflow.Url.Length > 0).ToList();

            foreach (var userRole in project.Security.UserRoles.Where(u => u.CheckSecurity))
            {
                var visitor = new SecurityCheckVisitor(userRole, problems, cancellationToken);

                navigation.Profiles.ForEach(p =>
                {
                    var entryPoint = p.GetEntryPoint(userRole);
                    // A page entry point is visited whatever its allowed roles, but any other
                    // entry point only when the role is allowed to use it; the trace starts at the
                    // profile.
                    if (entryPoint is Page || entryPoint.GetAllowedUserRoleIds().Contains(userRole.Identifier))
                        visitor.Visit(entryPoint, new ObjectVisitor.Trace().With(p));
                });

                if (project.Security.StrictPageUrlCheck)
                {
                    pages.ForEach(page =>
                        {
                            if (page.GetAllowedUserRoleIds().Contains(userRole.Identifier))
                                visitor.Visit(page, new ObjectVisitor.Trace().With(page));

                        }
                     );

                    microflows.ForEach(microflow =>
                        {
                            if (microflow.GetAllowedUserRoleIds().Contains(userRole.Identifier))
                                visitor.Visit(microflow, new ObjectVisitor.Trace().With(microflow));

                        }
                     );
                }
            }
        }

        /// <summary>
        /// Holds no state between runs, so there is nothing to clear.
        /// </summary>
        public void OnProjectClosed()
        {
        }
    }
}

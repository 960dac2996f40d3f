/*
 * Runs a per-role security check over the home pages of enabled navigation profiles. It runs only
 * when the project has full security, security checking is on and no errors have been recorded
 * yet. For each role with CheckSecurity set, one SecurityCheckVisitor walks that role's home page
 * of every enabled profile.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Localization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Security
{
    [Export(typeof(IProjectCheck))]
    class SecurityCheck : IProjectCheck
    {
        public CheckOrder CheckOrder
        {
            get { return CheckOrder.Security; }
        }
        public float Weight
        {
            get { return 1.0f; }
        }

        public void Check(IProject project, IProblems problems)
        {
            // Security check can't run if there are errors.
            if (problems.HasErrors ||
                project.Security.SecurityLevel != SecurityLevel.FullSecurity ||
                !project.Security.CheckSecurity)
            {
                return;
            }

            var navigation = project.GetNavigation();
            // A role with CheckSecurity off gets no visitor, so its pages are never checked.
            foreach (var role in project.Security.UserRoles.Where(u => u.CheckSecurity))
            {
                var visitor = new SecurityCheckVisitor(role, problems);
                // Each profile's page is walked with a fresh trace seeded with that profile, so
                // error details start from the profile that leads to the page.
                navigation.Profiles.Where(p => p.Enabled).ForEach(p => visitor.Visit(p.GetHomePage(role).Document, new ObjectVisitor.Trace().With(p)));
                
            }
        }
    }
}

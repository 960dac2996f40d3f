/*
 * Gives demo users fresh passwords when a project is created: Init hooks the project manager's
 * ProjectCreated event, and each event runs RegeneratePasswords on the new project.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    [Service]
    internal class DemoUserPlugin : PluginBase<DemoUserPlugin>
    {
        private readonly IProjectManager projectManager;
        
        private readonly IPasswordGenerator passwordGenerator;

        public DemoUserPlugin(IPasswordGenerator passwordGenerator, IProjectManager projectManager)
        {
            this.passwordGenerator = passwordGenerator;
            this.projectManager = projectManager;
        }

        public override void Init()
        {
            // Init must run for the handler to be attached; until then, created projects keep
            // their demo user passwords.
            projectManager.ProjectCreated += new EventHandler<ProjectCreatedEventArgs>(ProjectManager_OnProjectCreated);
        }

        private void ProjectManager_OnProjectCreated(object sender, ProjectCreatedEventArgs e)
        {
            RegeneratePasswords(e.Project, passwordGenerator);
        }

        /// <summary>
        /// Gives every demo user of the project a new password (also used by DemoUserPasswordConversion).
        /// </summary>
        internal static void RegeneratePasswords(IProject project, IPasswordGenerator passwordGenerator)
        {
            // The project must implement IProjectInternal, since the demo users and the password
            // policy are reached through its internal security.
            IProjectSecurityInternal securityInternal = ((IProjectInternal)project).SecurityInternal;
            foreach (IDemoUserInternal item in securityInternal.DemoUsersInternal)
            {
                // Each demo user gets its own Generate call under the project's current password
                // policy settings.
                item.Password = passwordGenerator.Generate(securityInternal.PasswordPolicySettings);
            }
        }
    }
}

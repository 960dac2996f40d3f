using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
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
            // Only project creation is handled; opening an existing project leaves passwords as
            // they are.
            projectManager.ProjectCreated += new EventHandler<ProjectCreatedEventArgs>(ProjectManager_OnProjectCreated);
        }

        private void ProjectManager_OnProjectCreated(object sender, ProjectCreatedEventArgs e)
        {
            IProjectSecurityInternal securityInternal = ((IProjectInternal)e.Project).SecurityInternal;
            foreach (IDemoUserInternal item in securityInternal.DemoUsersInternal)
            {
                // Overwrites any existing password with one that follows the project's password
                // policy.
                item.Password = passwordGenerator.Generate(securityInternal.PasswordPolicySettings);
            }
        }
    }
}

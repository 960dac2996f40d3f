/*
 * Adds a workflow-access tab to module security, where the module's workflows are listed in a
 * generic access form for role assignment. The tab is offered at every security level except
 * Unchecked. A module counts as configured when each workflow whose identifier is in the given
 * public set has at least one allowed role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Security;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View
{
    [Service]
    class WorkflowAccessPlugin : IModuleSecurityPlugin
    {
        public string Name
        {
            get
            {
                return "Workflow access";
            }
        }

        public float Weight
        {
            get
            {
                return 1;
            }
        }

        public bool Show(IModule module, SecurityLevel securityLevel)
        {
            return securityLevel != SecurityLevel.Unchecked;
        }

        public IModuleSecurityFormTabPage CreateTabPage(ModuleSecurity moduleSecurity)
        {
            IEnumerable<Workflow> workflows = FolderUtil.GetDocuments<Workflow>(moduleSecurity.Container, false);
            return new GenericAccessFormPart(moduleSecurity, workflows, Description.Type(typeof(Workflow)));
        }

        public bool IsConfigured(IModule module, HashSet<IIdentifier> publicIds)
        {
            // A module with no workflows in the public set counts as configured, because All
            // returns true on an empty sequence.
            return FolderUtil.GetDocuments<Workflow>(module, false)
                .Where(w => publicIds.Contains(w.Identifier))
                .All(w => w.AllowedRoleIds.Any());
        }
    }
}

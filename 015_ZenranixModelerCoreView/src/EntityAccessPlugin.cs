/*
 * Registers the "Entity access" security tab, which is shown only at the CheckEverything security
 * level and is built as an EntityAccessFormPart. The module counts as configured when every entity
 * has at least one access rule. A domain model with no entities also counts, because All returns
 * true on an empty sequence. The publicIds argument is not consulted.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View
{
    [ServiceAttribute] //need this here, else this class won't be found when using CommonServiceLocator for interface IModuleSecurityPlugin
    internal class EntityAccessPlugin : IModuleSecurityPlugin
    {
        public string Name => @"Entity access";

        public float Weight => 2.0f;

        public bool Show(IModule module, SecurityLevel securityLevel)
        {
            return securityLevel == SecurityLevel.CheckEverything;
        }

        public IModuleSecurityFormTabPage CreateTabPage(ModuleSecurity moduleSecurity)
        {
            return new EntityAccessFormPart(moduleSecurity);
        }

        public bool IsConfigured(IModule module, HashSet<IIdentifier> publicIds)
        {
            return module.DomainModel.Entities.All(entity => entity.AccessRules.Count > 0);
        }
    }
}

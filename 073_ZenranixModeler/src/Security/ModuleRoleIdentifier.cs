/*
 * Identifies a module role by its module's identifier and the role's name.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    [UINameAttribute("Module role")]
    public class ModuleRoleIdentifier : IdentifierWithParent<ModuleRoleIdentifier, ModuleRole, Core.IModule>
    {
        public ModuleRoleIdentifier(ModuleIdentifier moduleId, string moduleRoleName) : base(moduleId, moduleRoleName)
        {
        }

        [Storage.FromStorage]
        public static new ModuleRoleIdentifier FromString(string text)
        {
            // Parses stored text, telling the generic parser that the parent part is a
            // ModuleIdentifier.
            return Identifier.FromString<ModuleRoleIdentifier>(text, typeof(ModuleIdentifier));
        }

        protected override IEnumerable<ModuleRole> GetObjectsInSameScope(Core.IModule parent)
        {
            // The roles in scope for a module are those in its ModuleSecurity document.
            return parent.ModuleSecurity.ModuleRoles;
        }
    }
}

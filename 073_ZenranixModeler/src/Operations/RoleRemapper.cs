/*
 * Points a secured document's allowed roles at the roles of the same name in a target module. A
 * role with no exact name match is kept as it was. The list is rebuilt in place, keeping its
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Operations
{
    public class RoleRemapper
    {
        public static void RemapRoles(ISecuredDocument document, IModule targetModule)
        {
            List <ModuleRoleIdentifier> remappedRoles = document.AllowedRoleIds.Select(allowedRoleId =>
            {
                string curAllowedRole = allowedRoleId.Name;
                // The first target role whose name matches exactly is used.
                var targetRole = targetModule.ModuleSecurity.ModuleRoles.FirstOrDefault(role => role.Name == curAllowedRole);

                if (targetRole != null)
                {
                    return targetRole.Identifier;
                }
                else
                {
                    return allowedRoleId;
                }
            }).ToList();

            // ToList has already materialized the mapping, so clearing the list cannot affect the
            // lazy Select that reads it.
            document.AllowedRoleIds.Clear();
            ListUtil.AddRange(document.AllowedRoleIds, remappedRoles);
        }
    }
}

/*
 * A named, secured document whose allowed module roles are set from a sequence of ids.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Security
{
    public interface IModuleRoleSelectorDocument : INamedDocument, ISecuredDocument
    {
        void SetAllowedRoles(IEnumerable<ModuleRoleIdentifier> roleIds);
    }
}

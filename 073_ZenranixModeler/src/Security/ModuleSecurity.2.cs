/*
 * Holds a module's roles in an undo-aware list, which is stored as the "ModuleRoles" property. The
 * roles are exposed read-only and sorted by name. Check reports names that repeat when case is
 * ignored, then lets each role check itself. Adding a role goes through the undo manager and
 * points the role's container at this document.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Security
{
    /// <summary>
    /// Represents the settings of module security. The document contains the module roles of the module.
    /// </summary>
    [ModelClass("Security", "ModuleSecurity")]
    public class ModuleSecurity : Common.ModuleDocument, Common.ICheckable
    {
        private readonly UndoAwareList<ModuleRole> moduleRoles;

        public ModuleSecurity(Core.IModule container) : base(container)
        {
            moduleRoles = new UndoAwareList<ModuleRole>(this, reverseAddRemove: false);
        }

        [ModelProperty("ModuleRoles", RetentionType.Retained)]
        protected UndoAwareList<ModuleRole> DbModuleRoles { get { return moduleRoles; } }

        [Browsable(false)]
        public ReadOnlyList<ModuleRole> ModuleRoles { get { return moduleRoles.ReadOnly(); } }

        /// <summary>
        /// The sort uses the default comparer on names and is computed again on every enumeration.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<ModuleRole> ModuleRolesSorted { get { return moduleRoles.OrderBy(m => m.Name); } }

        [UIContainer]
        [Browsable(false)]
        public new Core.IModule Container 
        {
            // The container is the storage container cast to a module. The setter requires a value
            // that is also an IStorageUnit, or the cast throws.
            get { return (Core.IModule)StorageContainer; }
            set { StorageContainer = (IStorageUnit)value; }
        }

        public void Check(Common.IProblems problems)
        {
            // Example: roles named "Admin" and "admin" are reported as a duplicate name, because
            // the comparison ignores case.
            var duplicateModuleRoleNames = ModuleRoles.Duplicates(role => role.Name, System.StringComparer.InvariantCultureIgnoreCase);
            foreach (var duplicateModuleRoleName in duplicateModuleRoleNames)
            {
                problems.AddError(Common.ProblemDescriptions.CE0123__DUPLICATE_MODULE_ROLE_NAME(duplicateModuleRoleName)).At(this);
            }

            foreach (var role in moduleRoles)
                role.Check(problems);
        }

        public void AddModuleRole(ModuleRole role)
        {
            UndoManager.Do(this, "add module role", () =>
                      {
                          // The role joins the list and gets this document as its container inside
                          // one recorded action.
                          moduleRoles.Add(role);
                          role.Container = this;
                      });
        }

        public void DeleteModuleRole(ModuleRole role)
        {
            // Removal is called directly on the undo-aware list, without the UndoManager.Do
            // wrapper used in AddModuleRole.
            moduleRoles.Remove(role);
        }

        public override Core.IModule GetModule()
        {
            return Container;
        }

        public override string GetHelpPageName()
        {
            return "module-security";
        }
    }
}

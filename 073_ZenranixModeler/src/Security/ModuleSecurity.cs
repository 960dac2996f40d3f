/*
 * Holds the module roles of one module as a document within it. Roles are added through
 * AddModuleRole, which also points the role back at this document. Check validates the set as a
 * whole, then runs each role's own checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Security
{
    [ModelClass("Security", "ModuleSecurity", SdkName = "Security$ModuleSecurity")]
    public sealed class ModuleSecurity : ModuleDocument, ICheckable
    {
        private readonly UndoAwareList<ModuleRole> moduleRoles;

        public ReadOnlyList<ModuleRole> ModuleRoles => moduleRoles.ReadOnly();

        public IEnumerable<ModuleRole> ModuleRolesSorted
        {
            get
            {
                // Sorted on each enumeration by Name with the default string ordering; the stored
                // order is unchanged.
                return moduleRoles.OrderBy(m => m.Name);
            }
        }

        [UIContainer]
        public IModule Container
        {
            get => (IModule)this.StorageContainer;
            set => this.StorageContainer = value;
        }

        /// <summary>
        /// Private, so outside code gets only the read-only ModuleRoles view, while the attribute
        /// marks this mutable list as the saved ModuleRoles property.
        /// </summary>
        [ModelProperty("ModuleRoles", RetentionType.Save, SdkName = "moduleRoles", IsPublic = true, Mergeable = true)]
        private IList<ModuleRole> ModuleRolesStorage => moduleRoles;

        public void Check(IProblems problems)
        {
            // Names are compared with invariant culture and case ignored, so Admin and admin count
            // as duplicates; one error is added per duplicate the helper returns.
            foreach (var duplicate in ModuleRoles.Duplicates(r => r.Name, StringComparer.InvariantCultureIgnoreCase))
            {
                problems.AddError(ProblemDescriptions.CE0123__DUPLICATE_MODULE_ROLE_NAME(duplicate)).At(this);
            }

            foreach (ModuleRole role in moduleRoles)
            {
                role.Check(problems);
            }
        }

        public void AddModuleRole(ModuleRole role)
        {
            // Adding the role and setting its Container run together as one step labeled add
            // module role.
            UndoManager.Do(this, "add module role", () => {
                moduleRoles.Add(role);
                role.Container = this;
            });
        }

        public void DeleteModuleRole(ModuleRole role)
        {
            moduleRoles.Remove(role);
        }
        
        public override IModule GetModule()
        {
            return Container;
        }

        public ModuleSecurity(IModule container) : base(container)
        {
            this.moduleRoles = new UndoAwareList<ModuleRole>(this);
        }
        public override string GetHelpPageName()
        {
            return "module-security";
        }
    }
}

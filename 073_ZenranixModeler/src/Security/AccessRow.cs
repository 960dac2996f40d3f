/*
 * Gives one secured document a view of its allowed module roles and its public status, keeping no
 * role state of its own: every role read or change goes through AllowedRoleIds, over the
 * document's own list.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Query;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    public class AccessRow
    {
        private readonly HashSet<IIdentifier> publicIds;

        public ISecuredDocument Document { get; }

        public AccessRow(
            HashSet<IIdentifier> publicIds,
            ISecuredDocument document)
        {
            this.publicIds = publicIds;
            this.Document = document;
        }

        public ReadOnlyList<ModuleRoleIdentifier> ModuleRoles => AllowedRoleIds().ReadOnly();

        public bool IsPublic => publicIds.Contains(Document.Identifier);

        public bool HasModuleRole(ModuleRole moduleRole) => AllowedRoleIds().Contains(moduleRole.Identifier);

        /// <summary>
        /// Granting a role already held, or revoking one not held, does nothing, so no duplicate is
        /// added here.
        /// </summary>
        internal void GrantModuleRole(ModuleRole moduleRole, bool grant)
        {
            if (!grant && AllowedRoleIds().Contains(moduleRole.Identifier)) Remove(moduleRole);
            else if (grant && !AllowedRoleIds().Contains(moduleRole.Identifier)) AllowedRoleIds().Add(moduleRole.Identifier);
        }

        internal void Remove(ModuleRole moduleRole)
        {
            AllowedRoleIds().Remove(moduleRole.Identifier);
        }
        internal void Rename(ModuleRoleIdentifier oldId, ModuleRoleIdentifier newId)
        {
            // Every entry equal to oldId becomes newId in place; other entries stay as they are.
            AllowedRoleIds().DestructiveSelect(id => id.Equals(oldId) ? newId : id);
        }

        private IList<ModuleRoleIdentifier> AllowedRoleIds()
        {
            // A new wrapper is built on each call, bound to the document's list, so changes land
            // in Document.AllowedRoleIds.
            return new SimpleUndoAwareList<ModuleRoleIdentifier>(Document, Document.AllowedRoleIds);
        }

        public override string ToString()
        {
            return "AccessRow for " + Description.TypeAndName(Document, true);
        }
    }
}

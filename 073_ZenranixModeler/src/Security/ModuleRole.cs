/*
 * Models a named role within one module's security, with a description kept undo-aware. Its
 * identifier is rebuilt on every read from the owning module's identifier and the current Name.
 * Renaming a role therefore changes its identifier, and references that hold the old one no longer
 * match it. Check validates the name and warns when no user role includes the role.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    [System.Diagnostics.DebuggerDisplay("Module role {Name}")]
    [SelectableElement]
    [ModelClass("Security", "ModuleRole", SdkName = "Security$ModuleRole")]
    public sealed class ModuleRole : DocumentObject<ModuleSecurity>, INamedDocumentObject, IIdentifiable
    {
        public const string DEFAULT_NAME = "";
        private static readonly NameConfig nameConfig = NameConfig.Strict;

        public const string DEFAULT_DESCRIPTION = "";

        private string name;

        private readonly UndoAware<string> _description;

        public Projects.ExportLevel ExportLevel
        {
            // Always reports API; any attempt to set a level throws InvalidOperationException.
            get => Projects.ExportLevel.API;
            set => throw new InvalidOperationException("Export level cannot be modified for module role. It is always public.");
        }

        Identifier IIdentifiable.Identifier => Identifier;

        public ModuleRoleIdentifier Identifier => new ModuleRoleIdentifier(Container.Container.Identifier, Name);

        public static NameConfig NameConfig => nameConfig;

        public void UnsafeRename(string newName)
        {
            // Assigns the name field directly, like the Name setter; the identifier changes with
            // it.
            name = newName;
        }

        internal void Check(IProblems problems)
        {
            problems.CheckName(nameConfig, this, Name);
            var security = GetProject().Security;
            // The warning is skipped at the CheckNothing level; otherwise it fires if no user role
            // in the project lists this role's identifier.
            if (security.SecurityLevel != Projects.Security.SecurityLevel.CheckNothing &&
                !security.UserRoles.Any(r => r.ModuleRoleIds.Contains(this.Identifier)))
            {
                problems.AddWarning(ProblemDescriptions.CW0029__MODULE_ROLE_NOT_PART_USER_ROLE).At(this);

            }
        }

        public ModuleRole(ModuleSecurity container, string name) : this(container, name, DEFAULT_DESCRIPTION)
        {
        }

        /// <summary>
        /// The form the security forms call: the new role starts with the given description.
        /// </summary>
        public ModuleRole(ModuleSecurity container, string name, string description) : base(container)
        {
            // Unlike the description, the name is held in a plain field rather than an UndoAware
            // wrapper.
            this.name = name;
            _description = new UndoAware<string>(this, description, purelyVisual: false);
        }

        [UsedImplicitly]
        private ModuleRole(ModuleSecurity container) : this(container, DEFAULT_NAME)
        {
        }

        [ModelProperty("Name", RetentionType.Save, SdkName = "name", IsPublic = true)]
        public string Name
        {
            get => this.name;
            set => this.name = value;
        }
        
        [ModelProperty("Description", RetentionType.Save, SdkName = "description")]
        public string Description
        {
            get => this._description.Value;
            set => this._description.Value = value;
        }
        public override string GetHelpPageName()
        {
            return "module-security";
        }
    }
}

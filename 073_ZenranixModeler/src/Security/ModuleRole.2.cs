using System.Diagnostics;
using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Undo;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Common;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Security
{
	/// <summary>
	/// A Module Role is a role in the Security of a Module
	/// </summary>
	[DebuggerDisplay("Module role {Name}"), ModelClass("Security", "ModuleRole"), SelectableElement]
	public class ModuleRole : DocumentObject<ModuleSecurity>, IIdentifiable, INamedObject, IHasContext
	{
		private static readonly NameConfig nameConfig = Common.NameConfig.Strict;

		private string name;

		private readonly UndoAware<string> _description;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="container">Container to put this rule in</param>
		/// <param name="name">Name of the new rule</param>
		/// <param name="documentation">Description of the new rule (optional)</param>
		public ModuleRole(ModuleSecurity container, string name, string documentation = "")
			: base(container)
		{
			this.name = name;
			_description = new UndoAware<string>(this, documentation);
		}

		/// <summary>
		/// Constructor for serialization
		/// </summary>
		/// <param name="container"></param>
		[UsedImplicitly]
		ModuleRole(ModuleSecurity container)
			: this(container, "", "")
		{
		}

		/// <summary>
		/// Returns the name of the main model object. Use this to show the name of the module in the UI
		/// </summary>
		[ModelProperty("Name", RetentionType.Required)]
		public string Name
		{
			get { return name; }
			private set { name = value; }
		}

		/// <summary>
		/// The function of this user role
		/// </summary>
		[ModelProperty("Description", RetentionType.Required)]
		public string Description
		{
			get { return _description.Value; }
			set
			{
				UndoManager.PropDo(this, "description", () =>
				{
					_description.Value = value;
				});
			}
		}

		/// <summary>
		/// The more complex identifier for this module role 
		/// </summary>
		public ModuleRoleIdentifier Identifier
		{
			// Built from the module identifier and the current Name, so renaming changes the
			// identifier and holders of the old one must be updated.
			get { return new ModuleRoleIdentifier(Container.Container.Identifier, Name); }
		}

		/// <summary>
		/// Returns the name configuration of this object.
		/// </summary>
		public static NameConfig NameConfig
		{
			get { return nameConfig; }
		}

		/// <summary>
		/// Changes the name with no undo record, validation or identifier updates in referencing
		/// lists; callers handle those.
		/// </summary>
		public void UnsafeRename(string newName)
		{
			name = newName;
		}

		Identifier IIdentifiable.Identifier
		{
			get { return Identifier; }
		}

		internal void Check(IProblems problems)
		{
			ProblemsUtil.CheckName(problems, nameConfig, this, Name);

			var security = GetProject().Security;

			// The user-role check only applies while security is on; with it off, an unassigned
			// module role raises no warning.
			if (security.SecurityLevel != SecurityLevel.CheckNothing)
			{
				// Warns when no user role includes this module role.
				bool occursInUserRole = security.UserRoles.Any(r => r.ModuleRoleIds.Contains(Identifier));
				if (!occursInUserRole)
					problems.AddWarning(ProblemDescriptions.CW0029__MODULE_ROLE_NOT_PART_USER_ROLE).At(this);
			}
		}

		public override string GetHelpPageName()
		{
			return "module-role";
		}
	}
}

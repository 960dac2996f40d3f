using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
	/// <summary>
	/// Identifies a module role within a project.
	/// </summary>
	[UINameAttribute("Module role")]
	public class ModuleRoleIdentifier : IdentifierWithParent<ModuleRoleIdentifier, ModuleRole, IModule>
	{
		/// <summary>
		/// Creates a new module identifier.
		/// </summary>
		/// <param name="moduleId">The parent module.</param>
		/// <param name="moduleRoleName">The name of the module role.</param>
		public ModuleRoleIdentifier(ModuleIdentifier moduleId, string moduleRoleName)
			: base(moduleId, moduleRoleName)
		{
		}

		/// <summary>
		/// Parses a module role identifier from its string representation.
		/// </summary>
		/// <param name="text">The string representation.</param>
		/// <returns>The identifier.</returns>
		[FromStorage]
		public static ModuleRoleIdentifier FromString(string text)
		{
			// Parses with ModuleIdentifier as the parent identifier type, matching the two-part
			// constructor.
			return FromString<ModuleRoleIdentifier>(text, typeof(ModuleIdentifier));
		}

		protected override IEnumerable<ModuleRole> GetObjectsInSameScope(IModule parent)
		{
			// Role names are resolved among the parent module's own roles, so names need only be
			// unique within one module.
			return parent.ModuleSecurity.ModuleRoles;
		}
	}
}

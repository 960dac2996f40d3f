/*
 * Property grid spec for nanoflows that adds a text box for allowed roles to the security group,
 * edited through the module role selector editor.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Microflows
{
	class NanoflowGridSpec: MicroflowBaseGridSpec<Nanoflow>
	{
		public NanoflowGridSpec(Nanoflow document) : base(document)
		{
		}

		protected override void AddSecurityControls(GroupBoxSpec securityGrp)
		{
			securityGrp.AddTextBox("Allowed roles").Get(() => AllowedRolesString).SetEditorType(typeof(ModuleRoleSelectorEditor));
		}

		string AllowedRolesString
		{
			get
			{
				// An empty role list shows "(none)"; otherwise names are joined, e.g. roles A and
				// B give "A, B".
				if (document.AllowedModuleRoleIds.Count == 0)
					return "(none)";
				else
					return string.Join(", ", document.AllowedModuleRoleIds.Select(uid => uid.Name));
			}
		}
	}
}

/*
 * Properties dialog for a nanoflow. Its return type editor is limited to the nanoflow's allowed
 * return types, and an allowed-roles selector opens a module role dialog. The chosen roles are
 * wrapped in a small list type whose ToString gives the shown text. On OK, a void return type
 * clears the nanoflow's return values before the base handling runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	class NanoflowPropertiesForm : DefaultFormSpec
	{
		private readonly Nanoflow nanoflow;

		public NanoflowPropertiesForm(Nanoflow nanoflow)
		{
			this.nanoflow = nanoflow;
		}

		public override string Title => "Nanoflow Properties";

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var outputGrp = grp.AddGroupBox("Output");
			outputGrp.AddFormControl("Return type", new DataTypeEditController(nanoflow.GetFolderBase(), nanoflow.GetAllowedReturnTypes())).Get(() => nanoflow.ReturnType).Set(v => nanoflow.ReturnType = v);

			var securityGrp = grp.AddGroupBox("Security");
			// The getter wraps the current AllowedRoleIds on each read; the setter hands the
			// chosen roles to SetAllowedRoles.
			securityGrp.AddSelector<ModuleRoleList>("Allowed roles", SelectModuleRoles, null).Get(() => new ModuleRoleList(nanoflow.AllowedRoleIds)).Set(v => nanoflow.SetAllowedRoles(v.ModuleRoles));
		}

		SelectorResult<ModuleRoleList> SelectModuleRoles(ModuleRoleList selection)
		{
			// Roles become read-only in the dialog when the module is not editable. The selection is
			// handed back only when the dialog closes with OK.
			IEnumerable<ModuleRoleIdentifier> chosen = null;
			var spec = new Core.View.Security.ModuleRoleSelectorFormSpec(nanoflow.GetModule(), nanoflow.AllowedRoleIds, roleIds => chosen = roleIds, nanoflow.GetModule().IsEditable);
			// Cancel is returned both when the dialog is not confirmed and when the callback never
			// set a selection.
			return spec.ShowEtoDialog() && chosen != null ? SelectorResult.New(new ModuleRoleList(chosen)) : SelectorResult.Cancel<ModuleRoleList>();
		}

		public override bool OnOKPressed()
		{
			// Switching the return type to void removes existing return values on OK; with a value
			// type they are kept.
			if (nanoflow.ReturnType.IsVoid)
				nanoflow.ClearReturnValues();
			return base.OnOKPressed();
		}

		class ModuleRoleList
		{
			public ModuleRoleList(IEnumerable<ModuleRoleIdentifier> moduleRoles)
			{
				ModuleRoles = moduleRoles;
			}

			public IEnumerable<ModuleRoleIdentifier> ModuleRoles { get; }

			public override string ToString()
			{
				// Joins the role identifiers with ", " for display in the selector field.
				return string.Join(", ", ModuleRoles);
			}
		}
	}
}

/*
 * Wraps the module-role checklist in a dialog form titled Select Module Roles and forwards control
 * collection to that part.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.Security
{
	public class ModuleRoleSelectorFormSpec : DefaultFormSpec
	{
		private readonly ModelRoleSelectorFormPart formPart;

		public ModuleRoleSelectorFormSpec(IModule module, IEnumerable<ModuleRoleIdentifier> initialSelection, System.Action<IEnumerable<ModuleRoleIdentifier>> selectionSetter, bool? enabled = null)
		{
			// With no explicit enabled value, the checklist is editable only when the module
			// itself is editable.
			formPart = new ModelRoleSelectorFormPart(module, initialSelection, selectionSetter, enabled ?? module.IsEditable);
		}

		public override string Title { get; } = "Select Module Roles";

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			formPart.CollectControls(grp, uiForm);
		}
	}
}

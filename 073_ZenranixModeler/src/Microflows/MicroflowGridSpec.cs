/*
 * Builds the microflow property grid: after the base controls it adds a Concurrent execution
 * group, and it supplies the security controls as an Apply entity access choice plus a read-only
 * summary of the allowed roles.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
		/// <summary>
		/// The grid specification for the microflow properties
		/// </summary>
		internal class MicroflowGridSpec : MicroflowBaseGridSpec<Microflow>
		{
			public MicroflowGridSpec(Microflow microflow) : base(microflow)
			{
			}

			public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
			{
				base.CollectControls(grp, uiForm);

				var concurrentGrp = grp.AddGroupBox("Concurrent execution");
				var useFlowElementButtons = concurrentGrp.AddRadioButtonsBool("Disallow", "Yes", "No");
				// The Disallow buttons show the inverse of AllowConcurrentExecution: choosing Yes
				// stores false and choosing No stores true.
				useFlowElementButtons.Get(() => !document.AllowConcurrentExecution).Set(flag => document.AllowConcurrentExecution = !flag);
				concurrentGrp.AddMultilineTextBox("Error message").Get(() => document.ConcurrencyErrorMessage).Set(val => document.ConcurrencyErrorMessage = val).SetEditorType(typeof(StringEditor));
				concurrentGrp.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(
					document,
					"Error microflow",
					microflow => CommonSelectors.SelectMicroflow(document, microflow))
					.Get(() => document.ConcurrencyErrorMicroflowId)
					.Set(val => document.ConcurrencyErrorMicroflowId = val);
			}

			protected override void AddSecurityControls(GroupBoxSpec securityGrp)
			{
				var applyEntityAccessGroup = securityGrp.AddRadioButtonsBool("Apply entity access", "Yes", "No");
				// Bound to ApplyEntityAccessInternal, with a default of false.
				applyEntityAccessGroup.Get(() => document.ApplyEntityAccessInternal).Set(v => document.ApplyEntityAccessInternal = v).DefaultValue(false);
				// Only a getter is bound, so the roles change through ModuleRoleSelectorEditor and
				// not by typing into the box.
				securityGrp.AddMultilineTextBox("Allowed roles").Get(() => AllowedRolesString).SetEditorType(typeof(ModuleRoleSelectorEditor));
			}

			private string AllowedRolesString
			{
				get
				{
					if (document.AllowedRoleIds.Count == 0)
					{
						return "(none)";
					}
					// Lists role names only, comma-separated: roles named A and B give "A, B", and
					// an empty list gives "(none)".
					return string.Join(", ", document.AllowedRoleIds.Select(uid => uid.Name));
				}
			}
		}
}

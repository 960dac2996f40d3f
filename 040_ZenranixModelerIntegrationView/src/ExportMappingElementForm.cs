/*
 * Builds the edit form for one object element of an export mapping and checks it when OK is
 * pressed. CollectControls reads the shared mappingElement and the base-class mappingMicroflowCall
 * through Get lambdas. It writes back through Set lambdas only when the form is a UIFrameworkForm.
 * Otherwise the same sections are shown without setters, plus entity and schema controls.
 * OnOKPressed then normalizes the element so only the fields that match its ObjectHandling remain,
 * rejects Custom without a microflow or Find without an association, and resets the object
 * children of choice or inheritance types.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataHub;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	internal class ExportMappingElementForm : MappingElementForm
	{
		public ExportMappingElementForm(IObjectMappingElement mappingElement) : base(mappingElement)
		{
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var forEditing = !(uiForm is UIFrameworkForm);
			if (forEditing)
			{
				CollectEntityProperties(grp);
			}

			// The object-handling group needs an entity, so with EntityId null the element offers
			// no way to pick how the object is obtained.
			if (mappingElement.CanSetObjectHandling && mappingElement.EntityId != null)
			{
				var g = grp.AddGroupBox("Get Zenranix Object");

				string Cap(ObjectHandlingEnum e) => e.ExportMappingCaption();
				var panelObjectHandling = g.AddRadioButtons("Method", mappingElement.GetAllowedObjectHandlingEnums(), Cap)
					.Get(() => mappingElement.ObjectHandling);
				if (!forEditing) panelObjectHandling.Set(v => mappingElement.ObjectHandling = v);

				// Which follow-up controls appear depends on ObjectHandling as it stands when
				// CollectControls runs: Find adds the association picker and Custom adds the
				// microflow picker.
				if (mappingElement.ObjectHandling == ObjectHandlingEnum.Find)
				{
					var assoc = mappingElement.GetAllowedAssociations();
					if (assoc.Any())
					{
						var panelAssociation = g.AddComboBox("Association to parent", assoc, a => a?.Identifier.ToString()).Get(() => mappingElement.Association);
						if (!forEditing) panelAssociation.Set(v => mappingElement.Association = v);
					}
					else
					{
						g.AddLabel("No valid associations available");
					}
				}

				if (mappingElement.ObjectHandling == ObjectHandlingEnum.Custom)
				{
					if (!forEditing)
					{
						// The microflow id is shown as text, or as an empty string while no
						// microflow is chosen.
						g.AddTextBoxAndButton("Microflow", "Select...", SelectHandlerMicroflow, mappingElement.ObjectHandling == ObjectHandlingEnum.Custom)
							.Get(() => mappingMicroflowCall.MicroflowId?.ToString() ?? "");
					}
					else
					{
						g.AddTextBox("Microflow", readOnly: true)
							.Get(() => mappingMicroflowCall.MicroflowId?.ToString() ?? "");
					}
				}

				static string BackupCap(ObjectHandlingBackupEnum b) => b == ObjectHandlingBackupEnum.Error ? "No" : "Yes";
				var panelObjectHandlingBackup = g.AddRadioButtons("Error when empty", mappingElement.GetAllowedObjectHandlingBackupEnums(), BackupCap)
					.Get(() => mappingElement.ObjectHandlingBackup);
				if (!forEditing) panelObjectHandlingBackup.Set(v => mappingElement.ObjectHandlingBackup = v);
			}

			if (mappingElement.CanSetAttributeMapping && !forEditing)
			{
				var groupProperties = grp.AddGroupBox("Map attributes");

				var tableAutofill = groupProperties.AddTable();
				tableAutofill.AddColumn(100);
				tableAutofill.AddColumn(150, autoWidth: false)
					.AddButton("Map attributes by name", AutoFillAttributes)
					.Enabled(mappingElement.ValueChildren.Any());

				groupProperties.AddGrid("Grid", () => mappingElement.ValueChildren, config => InitGrid(config, uiForm));
			}

			if (forEditing)
			{
				CollectSchemaControls(grp);
			}
		}

		public override bool OnOKPressed()
		{
			if (!base.OnOKPressed())
				return false;

			// An association that is no longer among the allowed ones is dropped first, so the
			// Find check below reports it as missing instead of keeping a stale id.
			if (mappingElement.GetAllowedAssociations().All(a => mappingElement.AssociationId != a.Identifier))
			{
				mappingElement.AssociationId = null;
			}

			if (mappingElement.ObjectHandling != ObjectHandlingEnum.Custom)
			{
				mappingElement.MappingMicroflowCall = null;
			}

			if (mappingElement.ObjectHandling != ObjectHandlingEnum.Find)
			{
				mappingElement.AssociationId = null;
			}

			// The base-class mappingMicroflowCall is stored only for Custom handling, and any
			// other choice leaves the element with no microflow call.
			mappingElement.MappingMicroflowCall = mappingElement.ObjectHandling == ObjectHandlingEnum.Custom ? mappingMicroflowCall : null;

			if (mappingElement.CanSetObjectHandling)
			{
				if (mappingElement.ObjectHandling == ObjectHandlingEnum.Custom && mappingMicroflowCall.MicroflowId == null)
				{
					Dialogs.Error("Please select a microflow.");
					return false;
				}
				if (mappingElement.ObjectHandling == ObjectHandlingEnum.Find && mappingElement.AssociationId == null)
				{
					Dialogs.Error("Please select an association.");
					return false;
				}
			}

			if (mappingElement.IsChoiceOrInheritanceType)
			{
				var children = mappingElement.ObjectChildren;

				// Each child of a choice or inheritance element drops its association and is put
				// back to its default object handlings.
				foreach (var child in children)
				{
					child.AssociationId = null;
					child.SetDefaultObjectHandlings();
				}
			}

			return true;
		}
	}
}

/*
 * Builds the edit form for one object element of an import mapping and checks it on OK.
 * CollectControls binds radio buttons, check boxes and pickers to the shared mappingElement and
 * the base-class mappingMicroflowCall. It attaches setters only when the form is a
 * UIFrameworkForm; otherwise entity and schema controls are added and choices only display. A
 * private setAssociation flag, seeded from whether an association exists, drives the association
 * section. OnOKPressed uses that flag to clear or validate the association before copying it to
 * the children of choice or inheritance types.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataHub;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
	internal class ImportMappingElementForm : MappingElementForm
	{
		/// <summary>
		/// Holds the Yes/No association choice separately from AssociationId, so that choosing No
		/// can clear the id on OK and the picker can stay hidden.
		/// </summary>
		private bool setAssociation = false;

		public ImportMappingElementForm(IObjectMappingElement mappingElement) : base(mappingElement)
		{
			setAssociation = mappingElement.Association != null;
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var forEditing = !(uiForm is UIFrameworkForm);
			if (forEditing)
			{
				CollectEntityProperties(grp);
			}

			if (mappingElement.CanSetObjectHandling && mappingElement.EntityId != null)
			{
				var g = grp.AddGroupBox("Obtain Zenranix Object");

				var panelObjectHandling = g.AddRadioButtons("Method", mappingElement.GetAllowedObjectHandlingEnums(), Utility.EnumUtil.GetCaption)
					.Get(() => mappingElement.ObjectHandling);
				if (!forEditing) panelObjectHandling.Set(v => mappingElement.ObjectHandling = v);

				if (mappingElement.ObjectHandling == ObjectHandlingEnum.Custom)
				{
					if (!forEditing)
					{
						g.AddTextBoxAndButton("Microflow", "Select...", SelectHandlerMicroflow, mappingElement.ObjectHandling == ObjectHandlingEnum.Custom)
							.Get(() => mappingMicroflowCall.MicroflowId?.ToString() ?? "");
					}
					else
					{
						g.AddTextBox("Microflow", readOnly: true)
							.Get(() => mappingMicroflowCall.MicroflowId?.ToString() ?? "");
					}
				}

				var panelObjectHandlingBackup = g.AddRadioButtons("If no object was found", mappingElement.GetAllowedObjectHandlingBackupEnums(), Utility.EnumUtil.GetCaption)
					.Get(() => mappingElement.ObjectHandlingBackup);
				// With Parameter handling (the object exists) the backup choice is shown but cannot be changed.
				if (mappingElement.ObjectHandling != ObjectHandlingEnum.Parameter && !forEditing) panelObjectHandlingBackup.Set(v => mappingElement.ObjectHandlingBackup = v);

				if (mappingElement.IsRoot)
				{
					// Offered only on the root element; it shows unchecked under Exists handling
					// whatever the stored flag holds (under Parameter handling).
					var panelBackupOverride = g.AddCheckBox("Decide this at the place where the mapping gets used")
						.Get(() => mappingElement.ObjectHandlingBackupAllowOverride && mappingElement.ObjectHandling != ObjectHandlingEnum.Parameter)
						.IndentControlMargin();
					if (mappingElement.ObjectHandling != ObjectHandlingEnum.Parameter && !forEditing) panelBackupOverride.Set(v => mappingElement.ObjectHandlingBackupAllowOverride = v);
				}
			}

			// The association section needs an entity and a non-empty allowed list, and the picker
			// appears only while setAssociation is true at the time controls are collected.
			if (mappingElement.CanSetAssociation && mappingElement.EntityId != null)
			{
				var g = grp.AddGroupBox("Set association to parent object");
				var allowedAssociations = mappingElement.GetAllowedAssociations();
				if (allowedAssociations.Any())
				{
					var panelSetBackOrForward = g.AddRadioButtonsBool("Set association", "Yes", "No").Get(() => setAssociation);
					if (!forEditing) panelSetBackOrForward.Set(v => setAssociation = v);

					if (setAssociation)
					{
						// A null association renders as null text, and any other association shows
						// its identifier.
						var panelAssociation = g.AddComboBox("Association", allowedAssociations, a => a == null ? null : $"{a.Identifier}").Get(() => mappingElement.Association);
						if (!forEditing) panelAssociation.Set(v => mappingElement.Association = v);
					}
				}
				else
				{
					g.AddLabel("No valid associations available");
				}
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

			// Order matters here. A No choice clears the id first, then an id outside the allowed
			// list is dropped and the flag reset, so the check below does not reject an
			// association that was just unset.
			if (!setAssociation)
			{
				mappingElement.AssociationId = null;
			}

			if (mappingElement.AssociationId != null && mappingElement.GetAllowedAssociations().All(a => mappingElement.AssociationId != a.Identifier))
			{
				mappingElement.AssociationId = null;
				setAssociation = false;
			}

			// The microflow call is kept only for Custom handling, and the check below then
			// requires a chosen microflow in that case.
			mappingElement.MappingMicroflowCall = mappingElement.ObjectHandling == ObjectHandlingEnum.Custom ? mappingMicroflowCall : null;

			if (mappingElement.CanSetObjectHandling && mappingElement.ObjectHandling == ObjectHandlingEnum.Custom && mappingMicroflowCall.MicroflowId == null)
			{
				Dialogs.Error("Please select a microflow.");
				return false;
			}

			if (mappingElement.CanSetAssociation && setAssociation && mappingElement.AssociationId == null)
			{
				Dialogs.Error("Please select an association.");
				return false;
			}

			if (mappingElement.IsChoiceOrInheritanceType)
			{
				var children = mappingElement.ObjectChildren;

				// Each child of a choice or inheritance element gets the parent's association id,
				// which is null when none is set.
				foreach (var child in children)
				{
					child.AssociationId = mappingElement.AssociationId;
				}
			}
			return true;
		}
	}
}

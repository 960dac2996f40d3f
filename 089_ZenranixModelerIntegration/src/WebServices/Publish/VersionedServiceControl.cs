/*
 * Builds the modal properties dialog of a versioned service, with General, Operations (or Actions)
 * and Settings tabs whose contents depend on whether it is an app service. Most fields write
 * straight into the versioned service through their setters. The name, target namespace and app
 * service state are held in local copies instead, and are checked and applied only in
 * BeforeCommit. FocusOnObject adds or opens operations, and it relies on the grid reference that
 * InitGrid stores.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Integration.ExportMappings;
using Zenranix.Modeler.Integration.ImportMappings;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CollectionSpec;
using Zenranix.Modeler.Utility.Dialogs;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.GridSpecs;
using Zenranix.Modeler.Utility.Imaging;
using Zenranix.Modeler.Utility.Yaml;
using Zenranix.Modeler.Integration;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	public class VersionedServiceControl : DefaultModalPropertiesSpec
	{
		private readonly VersionedService versionedService;
		private readonly bool editable;
		private readonly bool isAppService;

		/// <summary>
		/// These three copies start from the service's values and reach it only when BeforeCommit
		/// succeeds.
		/// </summary>
		private string name;
		private string targetNamespace;
		private AppServiceState appServiceState;

		/// <summary>
		/// Stays null until InitGrid runs, so FocusOnObject must check it before rebuilding.
		/// </summary>
		private Grid operationGrid;

		public VersionedServiceControl(VersionedService versionedService, bool editable, bool isAppService)
		{
			this.versionedService = versionedService;
			this.editable = editable;
			this.isAppService = isAppService;

			name = versionedService.Name;
			targetNamespace = versionedService.TargetNamespace;
			appServiceState = versionedService.AppServiceState;
		}

		public override void CollectControls(IGroup grp, Zenranix.Modeler.Utility.UIFramework.Controls.IUIFrameworkControl control)
		{
			TabControlSpec tabGroup = grp.AddTabControl();
			TabPageSpec generalTab = tabGroup.AddTabPage("General");

			// General tab begins here.
			{
				TableSpec generalTable = generalTab.AddTable();
				ColumnSpec leftColumn = generalTable.AddColumn(500, true);
				generalTable.AddColumn(200, false);

				if (isAppService)
				{
					// The version is shown read-only: it has a getter but no setter.
					leftColumn.AddTextBox("Version")
						.Get(() => versionedService.Version);

					// Status offers only these two states, and a change is confirmed in
					// BeforeCommit before it is stored.
					leftColumn.AddComboBox("Status", new[] { AppServiceState.Development, AppServiceState.Consumable }, v => v.ToString())
						.Get(() => appServiceState)
						.Set(v => appServiceState = v)
						.Editable(editable);

					TableSpec iconTable = leftColumn.AddTable();
					iconTable.AddColumn(140).AddLabel("Icon");
					ColumnSpec iconLabel = iconTable.AddColumn(30);
					// The preview control is added only when the image id resolves to an image, so
					// an unresolved icon leaves that column empty.
					Image imageForIcon = versionedService.ImageId.ToImage(versionedService);
					if (imageForIcon != null)
					{
						iconLabel.AddFormControl("icon", new ImageEditController())
							.Get(() => imageForIcon)
							.ShowLabel(false);
					}

					iconTable.AddColumn(60)
						.AddButton("Select...", SelectImage, 20)
						.Editable(editable);

					iconTable.AddColumn(100, false);

					leftColumn.AddTextBox("Caption")
						.Get(() => versionedService.Caption)
						.Set(v => { versionedService.Caption = v; })
						.Editable(editable);

					generalTab.AddMultilineTextBox("Description", 5, clearable: false)
							  .Get(() => versionedService.Description)
							  .Set(v => { versionedService.Description = v; })
							  .Editable(editable);

					generalTab.AddLabel(" ");
				}

				// Only a web service gets an editable name, and the edit goes into the local copy
				// that BeforeCommit later applies through Rename.
				if (!isAppService)
				{
					leftColumn.AddTextBox("Name")
						.Get(() => name)
						.Set(v => name = v)
						.Editable(editable);
					generalTab.AddLabel(" ");

					generalTab.AddMultilineTextBox("Documentation", 6, clearable: false)
						.Get(() => versionedService.Documentation)
						.Set(v => { versionedService.Documentation = v; })
						.Editable(editable);
					
					generalTab.AddLabel(" ");
				}
			}
			// General tab ends here.

			string tabName = isAppService ? "Actions" : "Operations";
			// With an app service the label reads "...used as actions in other projects.";
			// otherwise it reads "...used as operations...".
			TabPageSpec operationsTab = tabGroup.AddTabPage(tabName);

			// Operations tab begins here.
			string operationsTabLabel = String.Format("Select your microflows so they can be used as {0} in other projects.", tabName.ToLower());
			operationsTab.AddLabel(operationsTabLabel);
			operationsTab.AddGrid("Actions", () => versionedService.Operations, InitGrid, 200);
			// Operations tab ends here.
			
			TabPageSpec settingsTab = tabGroup.AddTabPage("Settings");

			// Settings tab begins here.
			{
				// Authentication
				GroupBoxSpec authenticationBox = settingsTab.AddGroupBox("Authentication");
				authenticationBox.AddRadioButtonsEnum<HeaderAuthentication>(" ")
								 .Get(() => versionedService.HeaderAuthentication )
								 .Set(v => { versionedService.HeaderAuthentication = v; })
								 .Editable(editable)
								 .ShowLabel(false);

				// This test is made once, when the controls are collected, so the schema, mapping
				// and microflow selectors exist only if the authentication is already Custom at
				// that time.
				if (versionedService.HeaderAuthentication == HeaderAuthentication.Custom)
				{
					authenticationBox.AddLabel("Use a predefined schema from the Zenranix Modeler, an imported XML schema document or a schema document from your local machine.");
					TableSpec schemaImportWizardTable = authenticationBox.AddTable();
					ColumnSpec firstColumn = schemaImportWizardTable.AddColumn(400);
					schemaImportWizardTable.AddColumn(40, false);
					firstColumn.AddButton("Schema import wizard...", ImportSchema, 23)
							   .Editable(editable);

					firstColumn.AddIdentifierSelector(versionedService, "XML to domain mapping",
								(ImportMapping m) => CommonSelectors.SelectDocument(versionedService, m))
							   .Get(() => versionedService.ImportMappingId)
							   .Set(v => { versionedService.ImportMappingId = v; })
							   .Editable(editable);
					firstColumn.AddIdentifierSelector(versionedService, "Microflow",
								(Microflow m) => CommonSelectors.SelectDocument(versionedService, m))
							   .Get(() => versionedService.HeaderMicroflowId)
							   .Set(v => { versionedService.HeaderMicroflowId = v; })
							   .Editable(editable);
				}
			}
			
			GroupBoxSpec configuration = settingsTab.AddGroupBox("Configuration");
			configuration.AddTextBox("Target namespace")
				.Get(() => targetNamespace)
				.Set(v => { targetNamespace = v; })
				.Editable(editable);

			{
				TableSpec operationsTable = settingsTab.AddTable();

				if (!isAppService)
				{
					// The export buttons act on the container at once, using the service's current
					// state, not the uncommitted local copies.
					operationsTable.AddColumn(120).AddButton("Export WSDL file", () => versionedService.Container.SaveWsdl(versionedService), 23, Resources.disk);
					operationsTable.AddColumn(200).AddButton("Export XML schema definition", () => versionedService.Container.SaveXsd(versionedService), 23, Resources.disk);
					operationsTable.AddColumn(200, false);
				}
				else
				{
					// App services get a single export button in place of the WSDL and XSD ones.
					operationsTable.AddColumn(200).AddButton("Export Zenranix Service Definition", () => versionedService.Container.SaveMsd(versionedService), 23, Resources.disk);
					operationsTable.AddColumn(200, false);
				}
			}
		}

		/// <summary>
		/// A cancelled selection returns no value, so the current image id is kept.
		/// </summary>
		private void SelectImage()
		{
			var imageIdentifier = CommonSelectors.SelectImage(versionedService, versionedService.ImageId);
			if (imageIdentifier.HasValue)
			{
				versionedService.ImageId = imageIdentifier.Value;
			}
		}

		private void ImportSchema()
		{
			WebServiceSchemaImporter importer = new WebServiceSchemaImporter(versionedService, true);
			importer.ImportSchema();
		}

		/// <summary>
		/// A common microFlowIcon that avoids a noticeable delay when displayed.
		/// </summary>
		private static readonly Image microFlowIcon = Zenranix.Modeler.Properties.Resources.microflow;

		/// <summary>
		/// When the dialog is editable the toolbar gets new, edit and delete buttons; otherwise it
		/// offers only a "View" button that opens entries with editable set to false.
		/// </summary>
		private void InitGrid(GridConfig<PublishedOperation> config)
		{
			config.FullRowSelect = false;
			// Enabling sorting overrides the in-cell editor, so is not activated.

			this.operationGrid = config.GetUnderlyingGrid();

			if (editable)
			{
				config.AddToolNewButton(() => versionedService.AddEntry());
				config.AddToolEditButton(e => versionedService.EditEntry(e, this.editable));
				config.AddToolDeleteButton(e => versionedService.RemoveEntry(e));
			}
			else
			{
				config.AddToolEditButton(e => versionedService.EditEntry(e, this.editable), "View");
			}

			// Only the first selected entry is passed to OpenMicroflow.
			config.AddToolCustomButton("Open microflow", ee => versionedService.OpenMicroflow(ee.FirstOrDefault())).Image(microFlowIcon);
			
			config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.Icon;

			// App services show an icon and caption per action, while web services show the
			// operation name.
			if (isAppService)
			{
				config.AddImageColumn("Icon", 5, GetImage);
				config.AddTextColumn("Action", 40, op => op.Caption);
			}
			else
			{
				config.AddTextColumn("Operation", 40, op => op.Name);
			}

			config.AddTextColumn("Microflow", 40, op => Convert.ToString(op.MicroflowId));
		}

		/// <summary>
		/// Returns null when the operation's image id does not resolve, which leaves the icon cell
		/// blank.
		/// </summary>
		private Image GetImage(PublishedOperation arg)
		{
			MxImage image = arg.ImageId.ApplyResolve(versionedService);
			if (image == null)
			{
				return null;
			}
			return image.Image;
		}

		/// <summary>
		/// All three checks (name, namespace, status confirmation) run before any write. A failure
		/// or a declined confirmation therefore returns false and leaves the service's namespace,
		/// name and state unchanged.
		/// </summary>
		public override bool BeforeCommit()
		{
            // The name checked is the edited name field, which is applied later by Rename.
            Result nameCheckResult = VersionedService.CheckWsdlName("the published web service", name);
            if (! nameCheckResult.Successful)
            {
                Dialogs.Error(nameCheckResult.ErrorMessage);
				return false;
            }
            
            // The trimmed value is both checked and stored, so "  MyNamespace " is validated and
            // saved as "MyNamespace".
            string trimmedTargetNamespace = targetNamespace.Trim();
			Result namespaceCheckResult = VersionedService.CheckTargetNamespace(trimmedTargetNamespace);
			if (namespaceCheckResult.Failed)
			{
				Dialogs.Error(namespaceCheckResult.ErrorMessage);
				return false;
			}

			if (appServiceState != versionedService.AppServiceState)
			{
				// A dismissed dialog gives null, which GetValueOrDefault(false) treats as a
				// refusal.
				bool? answer= Dialogs.AskConfirmation("Do you really want to make this version available for consumption by other apps? Once this version is consumable, you cannot edit it anymore.");
				if (!answer.GetValueOrDefault(false))
				{
					return false;
				}
			}
	
			versionedService.TargetNamespace = trimmedTargetNamespace;
 
			// Rename runs with ActionMode.Overwrite only when the edited name differs from the
			// container's current name.
			if (name != versionedService.Container.Name)
			{
				versionedService.Container.Rename(ActionMode.Overwrite, name);
			}

			versionedService.AppServiceState = appServiceState;

            return true;
		}

		/// <summary>
		/// A dropped microflow is added as a new entry, and the grid is rebuilt if it has been
		/// created. A published operation opens in its editor, and any other object is ignored.
		/// </summary>
		public override void FocusOnObject(object obj, string details)
		{
			Microflow microflow = obj as Microflow;
			if (microflow != null)
			{
				versionedService.AddEntry(microflow);

				if (operationGrid != null)
				{
					operationGrid.Rebuild();
				}
				return;
			}

			PublishedOperation operation = obj as PublishedOperation;
			if (operation != null)
			{
				versionedService.EditEntry(operation, this.editable);
				return;
			}
		}
	}
}

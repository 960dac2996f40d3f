/*
 * Edits a published OData resource in a two-tab dialog: the first tab binds the entity, the
 * exposed members, names, paging and a read-only example location, and the second binds public
 * documentation. Each control reads and writes the resource directly through Get/Set lambdas.
 * Changing the entity and editing members go through UndoManager; the text fields write straight
 * to the resource. On OK, Validate checks the entity, then the path, then the summary, and stops
 * at the first failure.
 */
namespace Zenranix.Modeler.Integration.View
{
    using Zenranix.Modeler.UIFramework;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.DomainModels;


	public class OdataResourceForm : DefaultFormSpec
	{
		private readonly PublishedOdataResource publishedOdataResource;

		public OdataResourceForm(PublishedOdataResource publishedOdataResource)
		{
			this.publishedOdataResource = publishedOdataResource;
		}

        public override int ControlMargin
        {
            get { return 200; }
        }

        public override int Width
        {
            get { return 800; }
        }

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
	        var tabControl = grp.AddTabControl();
			var resPage = tabControl.AddTabPage("Published resource", false);

            // The selector shows the resource's data entity identifier. A chosen identifier is
            // resolved back to an entity inside an undo step named "entity". Candidate entities
            // are filtered by SelectPersistableEntity, using the resource and its module.
            resPage.AddIdentifierSelector<EntityIdentifier, IEntity>(
                publishedOdataResource, 
                "Entity",
                e => Selectors.SelectPersistableEntity(publishedOdataResource, publishedOdataResource.GetModule(), e))
                .Get(() => publishedOdataResource.DataEntity.EntityId)
                .Set(v => UndoManager.PropDo(publishedOdataResource, "entity",
                    () => publishedOdataResource.Entity = v.Resolve(publishedOdataResource)));

            // Four columns: label (190), a 10-wide gap, the button (70) and a 200-wide trailing
            // column that holds nothing.
            var group = resPage.AddTable();
            const int spacing = 10;
            var labelCol = group.AddColumn(190);
            group.AddColumn(spacing);
            var buttonCol = group.AddColumn(70);

            group.AddColumn(200, false); // extra spacing column
            
            labelCol.AddLabel("Exposed attributes and associations");
            // Enabled takes the value Entity has when the controls are collected, not a live
            // binding.
            buttonCol.AddButton("Select...", () => EditReturnType(publishedOdataResource))
                    .Width(60).Enabled(publishedOdataResource.Entity != null);

			resPage.AddTextBox("Exposed entity name", 480, true)
				.Get(() => publishedOdataResource.ExposedName)
				.Set(v => publishedOdataResource.ExposedName = v)
                .Validate(ValidateExposedName);


			resPage.AddTextBox("Exposed set name", 480, true)
				.Get(() => publishedOdataResource.Path)
				.Set(v => publishedOdataResource.Path = v)
				.Validate(ValidatePath);

			resPage.AddTextBox("Example of location")
				.Get(() => publishedOdataResource.ExampleUri)
				.Editable(false);

			resPage.AddRadioButtonsBool("Use paging", "Yes", "No", false)
				.Get(() => publishedOdataResource.UsePaging)
				.Set(v => publishedOdataResource.UsePaging = v);

			// This condition is evaluated once, during collection, so the page size control only
			// exists if paging was already on at that point.
			if (publishedOdataResource.UsePaging)
				resPage.AddNumericUpDown("Page size", 1, int.MaxValue, 1)
					.Get(() => publishedOdataResource.PageSize)
					.Set(v => publishedOdataResource.PageSize = v);

			var docPage = tabControl.AddTabPage("Public documentation", false);

			docPage.AddTextBox("&Summary", 120, true)
				.Get(() => publishedOdataResource.Summary)
				.Set(v => publishedOdataResource.Summary = v)
                .Validate(ValidateSummary);

			docPage.AddMultilineTextBox("&Description", 5).
				Get(() => publishedOdataResource.Description).
				Set(v => publishedOdataResource.Description = v).
				Resizable(true);
		}

		/// <summary>
		/// Does nothing when no entity is set. Otherwise it opens the member dialog inside a
		/// transaction named "edit members" and hands the dialog's OK/cancel result back as the
		/// lambda's return value.
		/// </summary>
		public static void EditReturnType(PublishedOdataResource resource)
		{
			if (resource.DataEntity.EntityId == null) return;

			UndoManager.TransactionDo(resource, "edit members", 
				() =>
			{
				using (var fm = new DataMemberForm(resource.GetDataEntityNode(), true))
				{
					// Lets the member dialog open the documentation editor for a member, each in
					// its own "edit documentation" transaction.
					fm.EditDocumentation = EditDocumentation;

					var dlgresult = fm.ShowDialog() == System.Windows.Forms.DialogResult.OK;

					// Refresh links
					if (dlgresult) fm.RefreshDataMember();

					return dlgresult;
				}
			});
		}

		private static void EditDocumentation(IHasPublicDocumentation hasPublicDocumentation)
		{
			new PublicDocumentationEditor(hasPublicDocumentation).
				ShowDialogInTransaction(hasPublicDocumentation, "edit documentation");
		}

		public override bool OnOKPressed()
		{
			return Validate();
		}

		/// <summary>
		/// Blocks when no entity is chosen or the entity is not persistable; null means valid.
		/// </summary>
		private Validation ValidateResource()
		{
			if (publishedOdataResource.Entity == null)
			{
				return Validation.LegacyFromString(ValidationType.BlockingError, "Please select a valid entity");
			}

			if (!publishedOdataResource.Entity.Persistable)
			{
				return Validation.LegacyFromString(ValidationType.BlockingError, "Please select a persistable entity");
			}

			return null;
		}

		/// <summary>
		/// Converts the resource's own check into a blocking error; null means it passed. Path and
		/// summary follow the same pattern.
		/// </summary>
		private Validation ValidateExposedName()
		{
            var validation = publishedOdataResource.ValidateExposedName();
            if (!validation.Successful)
            {
                return Validation.FromResult(ValidationType.BlockingError, validation);
            }

            return null;
		}

        private Validation ValidatePath()
        {
            var validation = publishedOdataResource.ValidatePath();
            if (!validation.Successful)
            {
                return Validation.FromResult(ValidationType.BlockingError, validation);
            }

            return null;
        }

		private Validation ValidateSummary()
		{
			var validation = publishedOdataResource.ValidateSummary();
            if (!validation.Successful)
            {
                return Validation.FromResult(ValidationType.BlockingError, validation);
            }

            return null;
		}

		/// <summary>
		/// Checks run in this order: entity, path, summary. The first failure is logged at info
		/// level and returns false, which keeps the dialog from accepting. The exposed name check
		/// is not part of this sequence.
		/// </summary>
		private bool Validate()
		{
			Validation validation = ValidateResource();
			if (validation != null)
			{
				Log.Info(validation.Message);
				return false;
			}

			validation = ValidatePath();
			if (validation != null)
			{
				Log.Info(validation.Message);
				return false;
			}

			validation = ValidateSummary();
			if (validation != null)
			{
				Log.Info(validation.Message);
				return false;
			}

			return true;
		}

		public override string Title
		{
			get
			{ return "Edit published resource"; }
		}

		public override string HelpPageName
		{
			get { return publishedOdataResource.GetHelpPageName(); }
		}
	}
}

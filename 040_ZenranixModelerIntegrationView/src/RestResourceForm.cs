/*
 * Edits a published REST resource in a dialog. Most controls read and write the resource object
 * directly through their Get/Set lambdas, with no buffering. The member selection button opens a
 * DataMemberForm inside an undo transaction. The page size control is added only when paging is on
 * at collection time. OK succeeds only if the entity check and the exposed name check both pass;
 * the first failure is logged and the dialog stays open.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
    internal class RestResourceForm : DefaultFormSpec
    {
        private readonly PublishedRestResource publishedRestResource;

        public RestResourceForm(PublishedRestResource publishedRestResource)
        {
            this.publishedRestResource = publishedRestResource;
        }

        public override int ControlMargin
        {
            get
            {
                return 200;
            }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            GroupBoxSpec resource = GroupUtil.AddGroupBox(grp, "Published resource");
            // Get reads the id through DataEntity, while Set resolves the chosen identifier and
            // assigns the entity itself.
            resource.AddIdentifierSelector<EntityIdentifier, IEntity>(publishedRestResource, "Entity",
                e => CommonSelectors.SelectEntity(publishedRestResource, e, false))
                .Get(() => publishedRestResource.DataEntity.EntityId)
                .Set(v => publishedRestResource.Entity = IdentifierUtil.Resolve(v, publishedRestResource));

            // Four columns: the label at 190, a 10-wide spacer, the button column at 70, and a
            // final column at 200.
            var table = GroupUtil.AddTable(resource, 0);
            var leftColumn = table.AddColumn(190, true);
            table.AddColumn(10, true);
            ColumnSpec buttonColumn = table.AddColumn(70, true);
            table.AddColumn(200, false);

            leftColumn.AddLabel("Exposed attributes and associations");

            // The enabled state is evaluated once, when the controls are collected, from whether
            // an entity was set at that moment.
            buttonColumn.AddButton("Select...", EditReturnType).Width(60)
				.Enabled(publishedRestResource.Entity != null);

            resource.AddTextBox("Exposed entity name")
                .Get(() => publishedRestResource.Path)
                .Set(v => publishedRestResource.Path = v)
                .Validate(ValidateIdentifier);

            resource.AddTextBox("Example of location")
                .Get(() => publishedRestResource.ExampleUri)
                .Editable(false);
            
            resource.AddRadioButtonsBool("Use paging", "Yes", "No")
                .Get(() => publishedRestResource.UsePaging)
                .Set(v => publishedRestResource.UsePaging = v);

            // Checked once at collection, so toggling "Use paging" affects this control only when
            // the controls are collected again. Page size is limited to between 1 and
            // Int32.MaxValue.
            if (publishedRestResource.UsePaging)
            {
                resource.AddNumericUpDown("Page size", 1, Int32.MaxValue, 1)
                    .Get(() => publishedRestResource.PageSize)
                    .Set(v => publishedRestResource.PageSize = v);
            }
        }

        private void EditReturnType()
        {
            // Does nothing when no entity is selected.
            if (publishedRestResource.DataEntity.EntityId == null)
				return;

			// The lambda reports whether the user confirmed; the data member is refreshed only
			// after OK.
			UndoManager.TransactionDo(publishedRestResource, "edit members", () =>
			{
				using (var form = new DataMemberForm(publishedRestResource.GetDataEntityNode(), editable: true))
				{
					var dialogResult = form.ShowDialog();
					if (dialogResult == DialogResult.OK)
						form.RefreshDataMember();
					return dialogResult == DialogResult.OK;
				}
			});
        }
        
        /// <summary>
        /// OK is accepted only when Validate returns true.
        /// </summary>
        public override bool OnOKPressed()
        {
            return Validate();
        }

        /// <summary>
        /// A missing entity or one that is not persistable is an error; null means the entity is
        /// acceptable.
        /// </summary>
        private Validation ValidateResource()
        {
            if (publishedRestResource.Entity == null)
            {
                return new Validation(ValidationType.Error, "Please select a valid entity");
            }
            else if (!publishedRestResource.Entity.Persistable)
            {
                return new Validation(ValidationType.Error, "Please select a persistable entity");
            }
            return null;
        }

        private Validation ValidateIdentifier()
        {
            // The naming rules themselves are checked by RestValidation.IsValidSimpleIdentifier;
            // the message only describes them to the user.
            if (!RestValidation.IsValidSimpleIdentifier(publishedRestResource.Path))
            {
				return new Validation(ValidationType.Error, "Please enter a valid exposed entity name. An exposed entity name should start with a letter followed by letters or digits and have a maximum length of 480.");
            }
            return null;
        }

        /// <summary>
        /// The entity is checked before the name. Only the first failure is logged, through
        /// Log.Info, and false rejects the OK.
        /// </summary>
        private bool Validate()
        {
            var resVal = ValidateResource();
            if (resVal != null)
            {
                Log.Info(resVal.Message);
                return false;
            }
            var idVal = ValidateIdentifier();
            if (idVal != null)
            {
                Log.Info(idVal.Message);
                return false;
            }

            return true;
        }

        public override string Title
        {
            get
            {
                return "Edit published resource";
            }
        }
    }
}

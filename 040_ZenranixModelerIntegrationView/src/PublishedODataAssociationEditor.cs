/*
 * An edit dialog for an association published in an OData service. It has a General tab and a
 * public documentation tab supplied by PublicDocumentationPart. The association and its type are
 * shown read-only, each with a button that opens the document containing it and focuses that
 * element. Setting the exposed association name also writes it to the other side of the
 * association in the service, so both ends carry the same name. The exposed name and the exposed
 * association name may not be empty.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    public class PublishedODataAssociationEditor : DefaultFormSpec
    {
        private readonly DataAssociation dataAssociation;
        private readonly PublicDocumentationPart publicDocumentationPart;

        public PublishedODataAssociationEditor(DataAssociation dataAssociation)
            : base()
        {
            this.dataAssociation = dataAssociation;
            // Shares dataAssociation with this form, so the documentation tab edits the same
            // object.
            this.publicDocumentationPart = new PublicDocumentationPart(dataAssociation);
        }

        public override string Title => "Edit published association";

        /// <summary>
        /// The association's document must be a PublishedODataService, or this cast throws an
        /// InvalidCastException.
        /// </summary>
        private PublishedODataService Service => (PublishedODataService) dataAssociation.GetDocument();

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            TabControlSpec tabControl = grp.AddTabControl();
            TabPageSpec tabPage = tabControl.AddTabPage("General", false);

            tabPage.AddTextBoxAndButton("&Association", "&Show", ShowAssociation, readOnly: true)
                .Get(() => dataAssociation.AssociationId?.ToString());
            tabPage.AddTextBoxAndButton("&Type", "S&how", ShowType, readOnly: true)
                .Get(() => dataAssociation.DisplayType);
            tabPage.AddCheckBox("&Can be empty")
                .Get(() => dataAssociation.IsNillable)
                .Set(v => dataAssociation.IsNillable = v)
                .IndentControlMargin();
            tabPage.AddTextBox("&Exposed name")
                .Get(() => dataAssociation.ExposedName)
                .Set(v => dataAssociation.ExposedName = v)
                .Validate(ValidateExposedName);
            tabPage.AddTextBox("E&xposed association name")
                .Get(() => dataAssociation.ExposedAssociationName)
                .Set(SetExposedAssociationName)
                .Validate(ValidateExposedAssociationName);

            publicDocumentationPart.CollectControls(tabControl);
        }

        private void ShowAssociation()
        {
            // If the identifier is null or does not resolve, the Show button does nothing.
            var association = dataAssociation.AssociationId?.Resolve(dataAssociation);

            if (association != null)
            {
                DocumentUtil.Edit(association.Container, new FocusInfo(association, true));
            }
        }

        private void ShowType()
        {
            // ShowType works the same way, using EntityId instead of AssociationId.
            var entity = dataAssociation.EntityId?.Resolve(dataAssociation);

            if (entity != null)
            {
                DocumentUtil.Edit(entity.Container, new FocusInfo(entity, true));
            }
        }

        private void SetExposedAssociationName(string value)
        {
            dataAssociation.ExposedAssociationName = value;

            // Keeps the name in step on the other side: if OtherSideOf yields a matching
            // association there, it gets the same value.
            Service.OtherSideOf(dataAssociation).Do(v => v.ExposedAssociationName = value);
        }

        private Validation ValidateExposedName()
        {
            // IsNullOrEmpty lets a name made only of spaces pass this check; the same holds for
            // the exposed association name below.
            if (string.IsNullOrEmpty(dataAssociation.ExposedName))
            {
                return Validation.BlockingError(Common.ProblemDescriptions.CE6530__EXPOSED_NAME_CANNOT_BE_EMPTY.Message);
            }

            return null;
        }
        
        private Validation ValidateExposedAssociationName()
        {
            if (string.IsNullOrEmpty(dataAssociation.ExposedAssociationName))
            {
                return Validation.BlockingError(Common.ProblemDescriptions.CE6015__NAME_OF_EXPOSED_ASSOCIATION_CANNOT_BE_EMPTY.Message);
            }

            return null;
        }
    }
}

/*
 * Builds the dialog for editing a published system ID attribute of an OData entity. It shows the
 * owning entity with a Show button that opens it, a read-only type box, an editable exposed name
 * that must not be empty, and the shared public documentation tab.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    public class PublishedODataSystemIdAttributeEditor : DefaultFormSpec
    {
        private readonly SystemIdDataAttribute dataAttribute;
        private readonly PublicDocumentationPart publicDocumentationPart;

        public PublishedODataSystemIdAttributeEditor(SystemIdDataAttribute dataAttribute)
        {
            this.dataAttribute = dataAttribute;
            this.publicDocumentationPart = new PublicDocumentationPart(dataAttribute);
        }

        public override string Title { get { return "Edit published ID"; } }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var tabControl = grp.AddTabControl();
            var generalTab = tabControl.AddTabPage("General");

            // Show resolves the entity id against this attribute and opens the entity's container
            // focused on it. If the id does not resolve, nothing happens.
            generalTab.AddTextBoxAndButton("&Entity", "Show", ShowEntity)
                .Get(() => dataAttribute.EntityId.ToString());

            generalTab.AddTextBox("&Type", null, true)
                .Get(() => dataAttribute.DisplayType);

            generalTab.AddTextBox("E&xposed name", null, true)
                .Get(() => dataAttribute.ExposedName)
                .Set(v => dataAttribute.ExposedName = v)
                .Validate(ValidateExposedName);

            publicDocumentationPart.CollectControls(tabControl);
        }

        private void ShowEntity()
        {
            var entity = IdentifierUtil.Resolve(dataAttribute.EntityId, dataAttribute);
            if (entity != null)
                DocumentUtil.Edit(entity.Container, new FocusInfo(entity));
        }

        private Validation ValidateExposedName()
        {
            // Only null or empty names are blocked; a name made only of spaces passes this check.
            if (string.IsNullOrEmpty(dataAttribute.ExposedName))
                return Validation.BlockingError(ProblemDescriptions.CE6530__EXPOSED_NAME_CANNOT_BE_EMPTY.Message);

            return null;
        }
    }
}

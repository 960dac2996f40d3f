/*
 * Builds the edit form for one published OData attribute. A General tab shows the owning entity,
 * the attribute name and its type, and binds the nillable flag and the exposed name to the
 * attribute. The public documentation part then adds its own tab to the same tab control. The two
 * Show buttons resolve the referenced entity or attribute and open its document focused on it. A
 * warning row is added below the tabs only when the attribute has a warning message.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.View
{
    public class PublishedODataAttributeEditor : DefaultFormSpec
    {
        private readonly DataAttribute dataAttribute;
        private readonly PublicDocumentationPart publicDocumentationPart;

        public PublishedODataAttributeEditor(DataAttribute dataAttribute)
        {
            this.dataAttribute = dataAttribute;
            // Built once in the constructor around the same attribute, so its controls edit the
            // attribute this form binds.
            publicDocumentationPart = new PublicDocumentationPart(dataAttribute);
        }

        public override string Title => "Edit published attribute";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var tabControl = grp.AddTabControl();
            var generalTab = tabControl.AddTabPage("General");

            // The entity box shows the parent part of the attribute's identifier as text and has
            // no setter, so it only displays the value.
            generalTab.AddTextBoxAndButton("&Entity", "S&how", ShowEntity, true, false).Get(() => dataAttribute.AttributeId.ParentId.ToString());
            generalTab.AddTextBoxAndButton("&Attribute", "Sh&ow", ShowAttribute, true, false).Get(() => dataAttribute.DisplayName);
            generalTab.AddTextBox("&Type").Get(() => dataAttribute.DisplayType);
            generalTab.AddCheckBox("&Can be empty").Get(() => dataAttribute.IsNillable).Set(v => dataAttribute.IsNillable = v).IndentControlMargin();
            // ValidateExposedName reads the attribute's stored ExposedName, not the typed text, so
            // it depends on Set having written the value first.
            generalTab.AddTextBox("E&xposed name").Get(() => dataAttribute.ExposedName)
                .Set(v => dataAttribute.ExposedName = v)
                .Validate(ValidateExposedName);

            // Passing the tab control rather than grp places the documentation controls beside the
            // General tab.
            publicDocumentationPart.CollectControls(tabControl);

            // An empty or null warning adds nothing, so the form has no warning area.
            if (!string.IsNullOrEmpty(dataAttribute.WarningMessage))
            {
                var warningTableSpec = grp.AddTable();
                // The icon column sizes to its content and the label column takes the remaining
                // width.
                warningTableSpec.AddColumn(ColumnWidth.SizeToContent).AddIcon(EtoIcons.Warning);
                warningTableSpec.AddSpacing();
                warningTableSpec.AddColumn(ColumnWidth.AutoExpand).AddLabel(dataAttribute.WarningMessage);
            }
        }

        /// <summary>
        /// Resolves the parent identifier against the attribute. If nothing resolves, the click
        /// does nothing.
        /// </summary>
        private void ShowEntity()
        {
            var entity = IdentifierUtil.Resolve(dataAttribute.AttributeId.ParentId, dataAttribute);
            if (entity != null)
            {
                DocumentUtil.Edit(entity.Container, new FocusInfo(entity));
            }
        }

        private void ShowAttribute()
        {
            var attribute = IdentifierUtil.Resolve(dataAttribute.AttributeId, dataAttribute);
            if (attribute != null)
            {
                // The attribute sits one level below the entity, so the document to open is two
                // containers up rather than one.
                DocumentUtil.Edit(attribute.Container.Container, new FocusInfo(attribute));
            }
        }

        /// <summary>
        /// A null result means the name is valid. Only a null or empty name is rejected.
        /// </summary>
        private Validation ValidateExposedName()
        {
            if (string.IsNullOrEmpty(dataAttribute.ExposedName))
                return Validation.BlockingError(ProblemDescriptions.CE6530__EXPOSED_NAME_CANNOT_BE_EMPTY.Message);

            return null;
        }
    }
}

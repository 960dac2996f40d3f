/*
 * Describes the Enumeration document kind to the modeler: its display name, icons, sort weight and
 * resource category, how identifiers are built, and which editor opens. The project manager and
 * usage finder from the constructor are used only to build the EnumerationForm for the modal
 * editor. New documents open directly in that editor, and the find-document list adds a Values
 * column.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Utility;
using Image = System.Drawing.Image;

namespace Zenranix.Modeler.Enumerations
{
    [Service]
    public class EnumerationDocumentType : NamedDocumentTypeWithInterface<Enumeration, IEnumeration>
    {
        private readonly IProjectManager projectManager;
        private readonly IUsageFinder usageFinder;

        public EnumerationDocumentType(IProjectManager projectManager, IUsageFinder usageFinder)
        {
            this.projectManager = projectManager;
            this.usageFinder = usageFinder;
        }

        public override string Name => "Enumeration";

        public override Image Icon => Icons.Enumeration;

        public override Eto.Drawing.Image EtoIcon => EtoIcons.Enumeration;

        public override float Weight => 3;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;

        public override Identifier CreateIdentifier(IModule module, string name)
        {
            // The identifier pairs the owning module's identifier with the document name.
            return new EnumerationIdentifier(module.Identifier, name);
        }

        public override bool EditNewDocument => true;

        public override bool HasModalEditor => true;

        protected override System.Windows.Forms.Control CreateEditor(Enumeration enumeration)
        {
            // The form receives the module's editability flag and the current project, and is
            // wrapped in a modal properties editor for this enumeration.
            var editorSpec = new EnumerationForm(enumeration, enumeration.GetModule().IsEditable, projectManager.Project, usageFinder);
            return new ModalPropertiesEditorControl(enumeration, editorSpec);
        }

        protected override void CollectFindDocumentColumns(FindDocumentColumnCollector<Enumeration> collector)
        {
            base.CollectFindDocumentColumns(collector);
            // Fills the extra column from ValuesString, the comma-joined captions.
            collector.Column("Values", e => e.ValuesString);
        }
    }
}

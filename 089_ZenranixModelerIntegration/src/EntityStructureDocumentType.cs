/*
 * Describes the entity structure document kind to the host: its name, icons, category, sort
 * weight, and a visibility tied to the EnableEntityStructure feature flag. New documents open
 * straight into a modal editor. CreateEditor builds that editor by handing the document to the
 * view factory under the parameter name EntityStructure. Identifiers are made from the module
 * identifier and the document name.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Registered as a service (an IDocumentType), so the host finds it without any explicit
    /// registration.
    /// </summary>
    [Service]
    public class EntityStructureDocumentType : NamedDocumentTypeWithView<EntityStructure>
    {
        public override Internationalization.LocalizableString Name
        {
            get { return "Entity structure"; }
        }

        public string LowerName
        {
            get { return "Entity structure"; }
        }

        public override bool Visible
        {
            // The document type is offered only while
            // IntegrationFeatureFlags.EnableEntityStructure is true.
            get { return IntegrationFeatureFlags.EnableEntityStructure; }
        }

        public override Image Icon
        {
            get { return Zenranix.Modeler.Theming.Icons.Entity; }
        }

        public override Eto.Drawing.Image EtoIcon
        {
            get { return Theming.EtoIcons.Entity; }
        }

        public override float Weight
        {
            get { return 7; }
        }

        public override INamedDocumentCategory Category
        {
            get { return IntegrationPlugin.SERVICES; }
        }

        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new EntityStructureIdentifier(module.Identifier, name);
        }

        public override bool EditNewDocument
        {
            get { return true; }
        }

        public override bool HasModalEditor
        {
            get { return true; }
        }

        protected override Control CreateEditor(EntityStructure entityStructure)
        {
            var parameters = new ViewParameters();
            parameters.AddParameter("EntityStructure", entityStructure);
            // The view factory returns an object, and the cast assumes the entity structure editor
            // view is a Windows Forms Control.
            return (Control) ViewFactory.CreateView(ViewType.EntityStructureEditor, parameters);
        }
    }
}

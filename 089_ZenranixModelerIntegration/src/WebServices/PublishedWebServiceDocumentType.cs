/*
 * Exports the published web service as an IDocumentType through MEF, listed under Integration with
 * a fixed name and icon. Its modal editor wraps a VersionedServiceControl inside a properties
 * editor. Reading publishedWebService.VersionedService for that control creates the versioned
 * service if none exists yet. New identifiers pair the module's identifier with the given name.
 */
using System.ComponentModel.Composition;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.Integration.WebServices
{
    [Export(typeof(IDocumentType))]
    public class PublishedWebServiceDocumentType : NamedDocumentType<PublishedWebService>
    {
        protected override Control CreateEditor(PublishedWebService publishedWebService)
        {
            var control = new VersionedServiceControl(publishedWebService.VersionedService, true, false);
            return new ModalPropertiesEditorControl(publishedWebService, control);
        }

        public override string Name { get { return "Published web service"; } }

        public override Image Icon { get { return Resources.PublishedWebService; } }
        public override bool HasModalEditor { get { return true; } }
        public override string Category { get { return "Integration"; } }

        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new PublishedWebServiceIdentifier(module.Identifier, name);
        }
    }
}

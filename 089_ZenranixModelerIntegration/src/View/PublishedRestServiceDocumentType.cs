/*
 * Registers the published REST service document kind through a MEF export of IDocumentType. It
 * names the kind, groups it under published services, and shows it only while the EnableRest flag
 * is set. Its modal editor comes from the view factory, which receives the service as the
 * PublishedRestService parameter. Identifiers are built from the module identifier and the
 * document name.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration.View
{
    [Export(typeof(IDocumentType))]
    public class PublishedRestServiceDocumentType : NamedDocumentType<PublishedRestService>
    {
        public override string Name
        {
            get { return "Published Rest service"; }
        }

        public override bool Visible
        {
            get { return IntegrationFeatureFlags.EnableRest; }
        }

        public override Image Icon
        {
            get { return Resources.rest_call_action; }
        }

        public override bool HasModalEditor
        {
            get { return true; }
        }

        public override string Category
        {
            get { return "Published services"; }
        }

        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new PublishedRestServiceIdentifier(module.Identifier, name);
        }

        protected override Control CreateEditor(PublishedRestService publishedRestService)
        {
            var parameters = new ViewParameters();
            parameters.AddParameter("PublishedRestService", publishedRestService);
            // The view factory returns an object, and the cast assumes the editor view is a
            // Windows Forms Control.
            return (Control)ViewFactory.CreateView(ViewType.PublishedRestServiceEditor, parameters);
        }
    }
}

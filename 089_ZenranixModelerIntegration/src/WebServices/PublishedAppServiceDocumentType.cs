/*
 * Registers the published app service document kind with the modeler under the Integration
 * category, with a fixed display name and icon. Each document is identified by its module plus a
 * name, and opening one builds an app service editor control around the document instead of a
 * modal dialog.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices
{
    [UINameAttribute("Published app service")]
    public class PublishedAppServiceIdentifier : NamedDocumentIdentifier<PublishedAppServiceIdentifier, PublishedAppService>
    {
        /// <summary>
        /// Both the module identifier and the service name are passed unchanged to the base
        /// named-document identifier.
        /// </summary>
        public PublishedAppServiceIdentifier(Projects.ModuleIdentifier moduleIdentifier, string providedServiceName)
            : base(moduleIdentifier, providedServiceName)
        {
            
        }
    }

    [Export(typeof(IDocumentType))]
    public class PublishedAppServiceDocumentType : NamedDocumentType<PublishedAppService>
    {
        public override string Name
        {
            get { return "Published app service"; }
        }

        public override Image Icon
        {
            get
            {
                return Resources.box__plus;
            }
        }

        public override string Category
        {
            get { return "Integration"; }
        }

        /// <summary>
        /// Builds the identifier type declared above from the module's own identifier and the given
        /// name.
        /// </summary>
        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new PublishedAppServiceIdentifier(module.Identifier, name);
        }

        public override bool HasModalEditor
        {
            get { return false; }
        }

        /// <summary>
        /// Pairs with HasModalEditor returning false: the editor is a plain control wrapping the
        /// document.
        /// </summary>
        protected override Control CreateEditor(PublishedAppService publishedAppService)
        {
            return new AppServiceEditor(publishedAppService);
        }
    }
}

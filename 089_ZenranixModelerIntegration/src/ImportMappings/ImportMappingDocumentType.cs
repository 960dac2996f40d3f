/*
 * ImportMappingDocumentType is exported as an IDocumentType and describes the "XML-to-domain
 * mapping" document kind in the "Integration" category. It supplies the name, icon and weight,
 * creates identifiers from a module and a name, and opens a non-modal MappingEditor.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Composition;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ImportMappings
{
    [Export(typeof(IDocumentType))]
    public class ImportMappingDocumentType : NamedDocumentType<ImportMapping> 
    {
        public static ImportMappingDocumentType Instance { get; private set; }

        private ImportMappingDocumentType() 
        {
            // The static Instance always points to the most recently constructed object.
            Instance = this;
        }

        public override string Name
        {
            get { return "XML-to-domain mapping"; }
        }

        public override string LowerName
        {
            get { return "XML-to-domain mapping"; }
        }

        public override Image Icon
        {
            get { return Modeler.Integration.Resources.XmlToDomainMapping; }
        }

        public override float Weight
        {
            get { return 6F; }
        }

        public override string Category
        {
            get { return "Integration"; }
        }

        public override Identifier CreateIdentifier(Core.IModule module, string name)
        {
            return new ImportMappingIdentifier(module.Identifier, name);
        }

        public override bool HasModalEditor
        {
            get { return false; }
        }

        /// <summary>
        /// The parameter is the ImportMapping being opened, whatever its name says.
        /// </summary>
        protected override Control CreateEditor(ImportMapping publishedWebService)
        {
            return new MappingEditor(publishedWebService);
        }
    }
}

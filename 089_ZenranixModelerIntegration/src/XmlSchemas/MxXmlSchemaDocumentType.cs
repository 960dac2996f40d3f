/*
 * Registers the XML schema document kind with the modeler through a MEF export. It supplies the
 * kind's display names, icon, ordering weight, category, identifier factory and modal editor.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration.XmlSchemas
{
    /// <summary>
    /// Document Type (Meta Model) for an XML schema mapping.
    /// </summary>
    [Export(typeof(IDocumentType))]
    public class MxXmlSchemaDocumentType : NamedDocumentType<MxXmlSchema>
    {
        private MxXmlSchemaDocumentType()
        {
            // Instance is set when the exported object is constructed and stays null before that.
            Instance = this;
        }

        public static MxXmlSchemaDocumentType Instance { get; private set; }

        public override string Name
        {
            get { return "XML schema"; }
        }

        public override string LowerName
        {
            get { return "XML schema"; }
        }

        public override Image Icon
        {
            get { return Resources.XmlSchema; }
        }

        public override float Weight
        {
            get { return 7; }
        }

        public override string Category
        {
            get { return "Integration"; }
        }

#pragma warning disable
        public override Identifier CreateIdentifier(IModule module, string name)
        {
            // Combines the module identifier with the document name, the same form
            // MxXmlSchema.XmlSchemaIdentifier returns.
            return new XmlSchemaIdentifier(module.Identifier, name);
        }
#pragma warning restore

        public override bool EditNewDocument
        {
            get { return true; }
        }

        public override bool HasModalEditor
        {
            get { return true; }
        }

        protected override Control CreateEditor(MxXmlSchema publishedWebService)
        {
            // The editor is a modal properties control wrapped around an XmlSchemaEditor for the
            // document, 800 pixels wide.
            return new ModalPropertiesEditorControl(publishedWebService, new XmlSchemaEditor(publishedWebService))
            {
                Width = 800
            };
        }
    }
}

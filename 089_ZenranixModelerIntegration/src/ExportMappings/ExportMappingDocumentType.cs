/*
 * Registers the export mapping document type through an MEF export of IDocumentType. It supplies
 * the display names, icon, weight and the "Integration" category. It creates an
 * ExportMappingIdentifier from the module identifier and a name, and opens a MappingEditor control
 * for the mapping, with HasModalEditor false.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration.ExportMappings
{
    [Export(typeof(IDocumentType))]
    public class ExportMappingDocumentType : NamedDocumentType<ExportMapping>
    {
        public override string Name
        {
            get
            {
                return "Domain-to-XML mapping";
            }
        }

        public override string LowerName
        {
            get
            {
                return "domain-to-XML mapping";
            }
        }

        public override Image Icon
        {
            get
            {
                return Resources.DomainToXmlMapping;
            }
        }

        public override float Weight
        {
            get
            {
                return 5F;
            }
        }

        public override string Category
        {
            get
            {
                return "Integration";
            }
        }

        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new ExportMappingIdentifier(module.Identifier, name);
        }

        public override bool HasModalEditor
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The publishedWebService parameter is the ExportMapping that the new MappingEditor will
        /// edit.
        /// </summary>
        protected override Control CreateEditor(ExportMapping publishedWebService)
        {
            return new MappingEditor(publishedWebService);
        }
    }
}

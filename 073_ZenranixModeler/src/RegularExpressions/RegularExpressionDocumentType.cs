/*
 * Describes regular expression documents to the modeler: their display name, icons, weight and
 * placement in the resources category, and how their identifiers and editors are created. Editing
 * goes through a RegularExpressionEditor control built for each document. Find-document listings
 * get an extra Expression column.
 */
namespace Zenranix.Modeler.RegularExpressions
{
    using System.Drawing;
    using System.Windows.Forms;
    using Zenranix.Common.Util;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.ModelHandling;
    using Zenranix.Modeler.ModelViewSelectionHandling;
    using Zenranix.Modeler.Projects.ModelEditor;
    using Zenranix.Modeler.Properties;
    using Zenranix.Modeler.Shortcuts;
    using Zenranix.Modeler.Utility;

    [Service]
    public class RegularExpressionDocumentType : NamedDocumentType<RegularExpression>
    {
        public override string Name => "Regular expression";

        public override Image Icon => Zenranix.Modeler.Theming.Icons.RegularExpression;

        public override Eto.Drawing.Image EtoIcon => Zenranix.Modeler.Theming.EtoIcons.RegularExpression;

        public override float Weight => 10f;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;

        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new RegularExpressionIdentifier(module.Identifier, name);
        }

        /// <summary>
        /// Together with HasModalEditor below, these flags are handed to the base document type,
        /// which decides how new documents are opened.
        /// </summary>
        public override bool EditNewDocument => true;

        public override bool HasModalEditor => true;

        protected override Control CreateEditor(RegularExpression regularExpression)
        {
            return new RegularExpressionEditor(regularExpression);
        }

        protected override void CollectFindDocumentColumns(FindDocumentColumnCollector<RegularExpression> collector)
        {
            base.CollectFindDocumentColumns(collector);
            // Adds a column after the base type's columns that shows each document's pattern,
            // passed through StringUtil.Compactify.
            collector.Column("Expression", (r) => StringUtil.Compactify(r.RegEx));
        }
    }
}

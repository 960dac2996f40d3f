/*
 * Describes how regular expression documents appear in the modeler: an Eto icon and a
 * System.Drawing icon, the resources category, a weight of 10 and an extra column in the document
 * finder. It also returns true for EditNewDocument.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.RegularExpressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.RegularExpressions
{
    [Service]
    public class RegularExpressionDocumentTypeView : NamedDocumentTypeView<RegularExpression>
    {
        public override Eto.Drawing.Image EtoIcon => Zenranix.Modeler.Theming.EtoIcons.RegularExpression;

        public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.RegularExpression;

        public override INamedDocumentCategory Category => Zenranix.Modeler.Common.Categories.ResourcesCategory;

        public override float Weight => 10f;

        public override bool EditNewDocument => true;

        protected override void CollectFindDocumentColumns(FindDocumentColumnCollector<RegularExpression> collector)
        {
            base.CollectFindDocumentColumns(collector);
            // The base columns come first. The Expression column shows each pattern after it
            // passes through StringUtil.Compactify, not the raw text.
            collector.Column("Expression", r => Zenranix.Modeler.Utility.StringUtil.Compactify(r.RegEx));
        }
    }
}

/*
 * Describes enumerations as a named document type, supplying icons, a sort weight, the resources
 * category and a flag that opens new documents for editing. Its find-document columns extend the
 * base set with one showing each enumeration's values string.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Enumerations
{
    [Service]
    public class EnumerationDocumentTypeView : NamedDocumentTypeView<Enumeration>
    {
        public override Eto.Drawing.Image EtoIcon => Zenranix.Modeler.Theming.EtoIcons.Enumeration;

        public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.Enumeration;

        public override float Weight => 3.0f;

        public override INamedDocumentCategory Category => Categories.ResourcesCategory;

        public override bool EditNewDocument => true;

        protected override void CollectFindDocumentColumns(FindDocumentColumnCollector<Enumeration> collector)
        {
            base.CollectFindDocumentColumns(collector);
            // Added after the base call, so the values column comes after whatever columns the
            // base class collects.
            collector.Column("Values", e => e.ValuesString);
        }
    }
}

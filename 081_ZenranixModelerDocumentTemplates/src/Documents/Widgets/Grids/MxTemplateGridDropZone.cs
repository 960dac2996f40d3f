/*
 * Holds the widgets making up a template grid's row content and limits them to seven widget types,
 * nested template grids among them. Its description depends on whether the owning grid has
 * striping and which of the two zones this one is.
 */
using System;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

#nullable enable

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    [UIName("Template grid contents")]
    [ModelClass("DocumentTemplates", "TemplateGridDropZone", SdkName = "DocumentTemplates$TemplateGridContents")]
    public sealed class MxTemplateGridDropZone : DropZone<MxTemplateGrid>, IDescribable
    {
        public override Widget ContainingWidget => Container;

        /// <summary>
        /// Returns a new array on each call. MxTemplateGrid.CheckWidgetTypes matches widget types
        /// exactly against this list.
        /// </summary>
        public override Type[] GetAcceptedTypes()
        {
            return new Type[]
            {
                typeof(Tables.MxTable),
                typeof(MxDataGrid),
                typeof(MxStaticLabel),
                typeof(StaticImageViewer),
                typeof(DynamicImageViewer),
                typeof(MxDynamicLabel),
                typeof(MxTemplateGrid),
            };
        }

        public MxTemplateGridDropZone(MxTemplateGrid container)
            : base(container)
        {
        }
        
        /// <summary>
        /// Without striping there is only one zone, so it gets the generic label. With striping,
        /// reference comparison with the odd-rows zone decides which label applies.
        /// </summary>
        LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
        {
            if (!Container.EnableStriping)
            {
                return "Template grid contents";
            }

            return Container.OddRowsDropZone == this
                ? "Template grid odd row contents"
                : "Template grid even row contents";
        }

        public override string GetHelpPageName()
        {
            return "template-grid-document-template";
        }
    }
}

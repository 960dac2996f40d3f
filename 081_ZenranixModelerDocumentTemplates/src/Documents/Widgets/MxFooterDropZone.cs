/*
 * Defines the footer area of a document template. It belongs directly to the template, not to a
 * widget. It accepts only tables, data views, data grids and template grids. It stores an
 * undo-aware bottom margin in millimeters, and Check reports an empty footer.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.DataViews;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Tables;
using Zenranix.Modeler.DocumentTemplates.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    [ModelClass("DocumentTemplates", "FooterDropZone", SdkName = "DocumentTemplates$Footer")]
    [UIName("Footer")]
    public sealed class MxFooterDropZone : DropZone<DocumentTemplate>
    {
        public MxFooterDropZone(DocumentTemplate container) : base(container)
        {
            _bottomMargin = new UndoAware<double>(this, DEFAULT_BOTTOM_MARGIN, false);
        }

        /// <summary>
        /// Null because the footer sits directly in the document template rather than inside a
        /// widget.
        /// </summary>
        public override Widget ContainingWidget
        {
            get { return null; }
        }

        /// <summary>
        /// Builds a new array on each call listing the four container widget types that may be
        /// placed here.
        /// </summary>
        public override Type[] GetAcceptedTypes()
        {
            return new Type[] { typeof(MxTable), typeof(MxDataView), typeof(MxDataGrid), typeof(MxTemplateGrid) };
        }

        /// <summary>
        /// The default value of <see cref="MxFooterDropZone.BottomMargin"/>.
        /// </summary>
        public const double DEFAULT_BOTTOM_MARGIN = 0.0;

        /// <summary>
        /// Undo-aware store, so margin edits can be undone; it starts at DEFAULT_BOTTOM_MARGIN.
        /// </summary>
        readonly UndoAware<double> _bottomMargin;

        /// <summary>
        /// The bottom margin of this footer (in millimeters).
        /// </summary>
        [ModelProperty("BottomMargin", RetentionType.All, SdkName = "bottomMargin")]
        public double BottomMargin
        {
            get { return _bottomMargin.Value; }
            set { _bottomMargin.Value = value; }
        }

        internal override void Check(IProblems problems)
        {
            base.Check(problems);

            // The footer must hold a widget; an empty footer reports CE0426 after the base checks.
            if (Widget == null)
            {
                problems.AddError(ProblemDescriptions.CE0426__FOOTER_EMPTY).At(this);
            }
        }
        
        public override string GetHelpPageName()
        {
            return "footer-document-template";
        }
    }
}

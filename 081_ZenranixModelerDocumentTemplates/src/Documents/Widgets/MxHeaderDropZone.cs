/*
 * Defines the header area of a document template. It belongs directly to the template and accepts
 * the same four container widget types as the footer. It stores an undo-aware top margin in
 * millimeters, and Check reports an empty header.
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
    [ModelClass("DocumentTemplates", "HeaderDropZone", SdkName = "DocumentTemplates$Header")]
    [UIName("Header")]
    public sealed class MxHeaderDropZone : DropZone<DocumentTemplate>
    {
        public MxHeaderDropZone(DocumentTemplate container) : base(container)
        {
            _topMargin = new UndoAware<double>(this, DEFAULT_TOP_MARGIN, false);
        }

        /// <summary>
        /// Null because the header hangs directly off the document template, not off a widget.
        /// </summary>
        public override Widget ContainingWidget
        {
            get { return null; }
        }

        /// <summary>
        /// Builds a new array on each call; only tables, data views, data grids and template grids
        /// can be dropped here.
        /// </summary>
        public override Type[] GetAcceptedTypes()
        {
            return new Type[] { typeof(MxTable), typeof(MxDataView), typeof(MxDataGrid), typeof(MxTemplateGrid) };
        }

        /// <summary>
        /// The default value of <see cref="MxHeaderDropZone.TopMargin"/>.
        /// </summary>
        public const double DEFAULT_TOP_MARGIN = 0.0;

        /// <summary>
        /// Undo-aware store, so margin edits can be undone; it starts at DEFAULT_TOP_MARGIN.
        /// </summary>
        readonly UndoAware<double> _topMargin;

        /// <summary>
        /// The top margin of this header (in millimeters).
        /// </summary>
        [ModelProperty("TopMargin", RetentionType.All, SdkName = "topMargin")]
        public double TopMargin
        {
            get { return _topMargin.Value; }
            set { _topMargin.Value = value; }
        }

        internal override void Check(IProblems problems)
        {
            base.Check(problems);

            // The header must hold a widget; an empty header reports CE0427 after the base checks.
            if(Widget == null)
            {
                problems.AddError(ProblemDescriptions.CE0427__HEADER_EMPTY).At(this);
            }
        }
        
        public override string GetHelpPageName()
        {
            return "header-document-template";
        }
    }
}

/*
 * Draws one half of a report date-range selector in the form designer, either the start or the end
 * field, chosen by a flag fixed at construction. Painting and caption editing both go through the
 * owning selector view: its label width and field height size the drawing, and its element holds
 * the two captions.
 */
using System.Drawing;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.FormEditorControls.Captions;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting;


namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
	internal sealed class ReportDateRangeFromTo : FormsView<ReportDateRangeFromTo>, IViewWithCaption
	{
		/// <summary>
		/// Sample text painted in place of a real date; isFrom picks which one is shown.
		/// </summary>
		private const string FROM_DATE = "30-06-2008";
		private const string TO_DATE = "02-07-2008";

		/// <summary>
		/// True for the start half, false for the end half; ContentsEquals and ContentsHashCode
		/// compare only this flag.
		/// </summary>
		private readonly bool isFrom;

		public ReportDateRangeFromTo(ReportDateRangeSelectorView container, bool isFrom)
			: base(container)
		{
			this.isFrom = isFrom;
		}

		private ReportDateRangeSelectorView ContainerView
		{
			get { return (ReportDateRangeSelectorView)base.ContainerView; }
		}

		public override string GetCustomDescription(DescriptionType descriptionType)
		{
			return "Date range field";
		}

		protected override bool ContentsEquals(ReportDateRangeFromTo other)
		{
			return isFrom == other.isFrom;
		}

		protected override int ContentsHashCode
		{
			get { return isFrom.GetHashCode(); }
		}

		public override void Paint(Graphics graphics)
		{
			ReportDateRangeFieldView.DrawField(graphics, ContainerView.MaxLabelWidth, ContainerView.InputFieldHeight, isFrom ? FROM_DATE : TO_DATE, Rectangle, false);
		}

		public override IElementType ElementType
		{
			get { return new CSharpElementType(typeof(ReportDateRangeFromTo)); }
		}

		public IEditableCaption Caption
		{
			// A new caption wrapper is built on every read, holding just this view and its
			// selector.
			get { return new MyCaption(this, ContainerView); }
		}

		private class MyCaption : ReportDateRangeFieldView.AbsCaption<ReportDateRangeFromTo>
		{
			public MyCaption(ReportDateRangeFromTo elementView, ReportDateRangeSelectorView selector)
				: base(elementView, selector) { }

			protected override Pointer<string> Caption
			{
				get
				{
					// Reads and writes the selector element's FromCaption or ToCaption, checking
					// isFrom again on every access.
					return PointerUtil.New<string>(() => View.isFrom ? selector.Element.FromCaption : selector.Element.ToCaption, 
						v => { if (View.isFrom) selector.Element.FromCaption = v; else selector.Element.ToCaption = v; });
				}
			}
		}
	}
}

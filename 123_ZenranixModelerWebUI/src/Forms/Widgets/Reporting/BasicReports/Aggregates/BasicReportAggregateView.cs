// The view of an aggregate row of the report grid, written from its callers (the report grid's view and the aggregate check box view).
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports.Aggregates
{
    // the icon images (Theming's Icons), not the namespace Forms.Icons of the page model's icons
    using Icons = Zenranix.Modeler.Theming.Icons;
    /// <summary>
    /// One line under the report grid's columns: per column a check box that tells whether the
    /// aggregate is shown there.
    /// </summary>
    internal class BasicReportAggregateView : MoveableView<BasicReportAggregate>, IFormsContainerView
    {
        public static readonly int TEXT_PADDING = DpiUtil.DpiAware(2);
        public static readonly Image FunctionIcon = Icons.Function;

        private readonly List<BasicReportCheckBoxView> checkBoxViews;

        public BasicReportAggregateView(BasicReportView container, BasicReportAggregate element) : base(container, element)
        {
            checkBoxViews = Enumerable.Range(0, element.Container.Columns.Count)
                .Select(index => new BasicReportCheckBoxView(this, index))
                .ToList();
        }

        public new BasicReportView ContainerView => (BasicReportView)base.ContainerView;

        public void CalculateSize(Graphics graphics, int maxWidth)
        {
            Width = maxWidth;
            Height = ContainerView.LineHeight;
            var widths = ContainerView.ColumnWidths;
            for (var i = 0; i < checkBoxViews.Count && i < widths.Count; i++)
            {
                checkBoxViews[i].Width = widths[i];
                checkBoxViews[i].Height = Height;
            }
        }

        public override void SetLocation(Graphics graphics, Point location)
        {
            base.SetLocation(graphics, location);
            var x = location.X;
            var widths = ContainerView.ColumnWidths;
            for (var i = 0; i < checkBoxViews.Count && i < widths.Count; i++)
            {
                checkBoxViews[i].SetLocation(graphics, new Point(x, location.Y));
                x += widths[i];
            }
        }

        public override void Paint(Graphics graphics)
        {
            graphics.DrawRectangle(StyleSheet.splitPaneBorderPen, Rectangle);
        }

        public override IMoveableView GetCopy() => new BasicReportAggregateView(ContainerView, Replicator.MakeCopy(Element, null, typeof(BasicReport)));

        public IEnumerable<IView> GetChildren(bool onlyVisible) => checkBoxViews.Cast<IView>();

        public IView DeleteChild(IMoveableView childView) => null;
    }
}

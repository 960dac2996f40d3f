/*
 * Draws and manages a dashed, non-directional, straight link between two microflow objects,
 * building on the shared Flow behaviour. Its pen getters supply the dash styles that the base
 * drawing uses for the normal, selected, hover and error states. The arrow-head settings give any
 * head a white fill and an open shape. Validation adds no problems, and deletion just asks the
 * owning microflow to remove the flow.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows
{
    [SelectableElement]
    [ModelClass("Microflows", "AnnotationFlow", SdkName = "Microflows$AnnotationFlow")]
    public sealed class AnnotationFlow : Flow
    {
        public AnnotationFlow(MicroflowBase container, IMicroflowObject origin, IMicroflowObject destination,
            int originConnIndex, int destinationConnIndex)
            : base(container, origin, destination, originConnIndex, destinationConnIndex)
        {
        }

        internal override bool IsCurved { get { return false; } }

        protected override bool IsDirectional { get { return false; } }

        /// <summary>
        /// Each read builds a new Pen: black, default width, with 4-unit dashes and 4-unit gaps.
        /// The three state pens below use width 2 with 2-unit dashes and gaps, and differ only in
        /// colour.
        /// </summary>
        protected override Pen NormalPen
        {
            get
            {
                Pen result = new Pen(Brushes.Black);
                result.DashStyle = DashStyle.Dash;
                result.DashPattern = new[] { 4.0F, 4.0F };
                return result;
            }
        }

        protected override Pen SelectedPen
        {
            get
            {
                Pen pen = new Pen(ColorScheme.Border.Selection);
                pen.DashStyle = DashStyle.Dash;
                pen.DashPattern = new[] { 2.0F, 2.0F };
                pen.Width = 2;
                return pen;
            }
        }

        protected override Pen HighlightPen
        {
            get
            {
                Pen pen = new Pen(ColorScheme.Border.Hover);
                pen.DashStyle = DashStyle.Dash;
                pen.DashPattern = new[] { 2.0F, 2.0F };
                pen.Width = 2;
                return pen;
            }
        }

        protected override Pen ErrorPen
        {
            get
            {
                Pen pen = new Pen(Brushes.Red);
                pen.DashStyle = DashStyle.Dash;
                pen.DashPattern = new[] { 2.0F, 2.0F };
                pen.Width = 2;
                return pen;
            }
        }

        internal override Brush ArrowHeadBrush { get { return Brushes.White; } }

        internal override bool ClosedArrowHead { get { return false; } }

        public override void Check(IProblems problems)
        {
        }

        /// <summary>
        /// Unlike a node, the flow only has to be unregistered from its container, and CanBeDeleted
        /// below allows this in every case.
        /// </summary>
        public override void Delete()
        {
            Container.RemoveFlow(this);
        }

        public override bool CanBeDeleted()
        {
            return true;
        }

        protected override void Draw(Graphics g, IMicroflowObject newOrigin, Point originPoint, Size originBezier, Point destinationPoint,
            Size destinationBezier, bool drawBeziers, Pen drawPen)
        {
            // Any exception raised by the base drawing is caught and discarded, so painting of the
            // rest of the microflow goes on and this link may be left partly drawn.
            try
            {
                base.Draw(g, newOrigin, originPoint, originBezier, destinationPoint, destinationBezier, drawBeziers, drawPen);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Chains to the public constructor with no endpoints and both connection indexes set to 0.
        /// </summary>
        [UsedImplicitly]
        private AnnotationFlow(MicroflowBase container) : this(container, null, null, 0, 0) { }

        public override string GetHelpPageName() => "annotation";
    }
}

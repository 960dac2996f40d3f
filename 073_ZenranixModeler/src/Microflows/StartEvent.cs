/*
 * Represents the fixed-size circular start node of a microflow. It never accepts incoming flows
 * and allows at most one outgoing sequence flow, and it refuses annotation links. When no outgoing
 * sequence flow exists, GatherMissingFlows reports one missing flow. Hit testing, the outline and
 * drawing all use an ellipse inscribed in the object's rectangle.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "StartEvent")]
    public sealed class StartEvent : MicroflowObject, ICopyable
    {
        private static readonly Size DEFAULT_SIZE = new Size(20, 20);

        public StartEvent(IMicroflowObjectCollection container, Location middlePoint) : base(container, middlePoint, DEFAULT_SIZE) { }

        [UsedImplicitly]
        private StartEvent(IMicroflowObjectCollection container) : this(container, Location.Empty) { }

        internal override bool IsResizable { get { return false; } }

        public override bool AcceptsIncomingFlow(Flow flow)
        {
            return false;
        }

        public override bool AcceptsOutgoingFlow(Flow flow)
        {
            // Annotation links are refused outright. A sequence flow is allowed if none leaves
            // yet, or if the single existing one is this same flow; when a different flow is
            // already attached, a second one is rejected.
            if (flow is AnnotationFlow)
                return false;
            var flows = GetOutgoingSequenceFlows();
            return flows.Count == 0 || (flows.Count == 1 && flows[0] == flow);
        }

        public override IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows()
        {
            var result = new List<MissingMicroflowObjectFlow>();
            // Gives exactly one missing-flow entry when there is no outgoing sequence flow, and an
            // empty list otherwise.
            if (GetOutgoingSequenceFlows(true).Count == 0)
                result.Add(new MissingMicroflowObjectFlow());

            return result;
        }

        public override string GetHelpPageName() => "start-event";

        #region ICopyable implementation
        public bool CanBeCopied()
        {
            return true;
        }

        public ICopyable GetCopy()
        {
            return Replicator.MakeCopy(this, Container, typeof(MicroflowObjectCollection));
        }
        #endregion

        public override void Check(IProblems problems)
        {
        }

        // Detect whether the point is contained in this Start Event using constantly sized path
        public override bool Contains(Point point)
        {
            // IsVisible tests the point against the inscribed ellipse of the rectangle taken
            // without an offset, so clicks in the corners of the bounding square miss.
            return GetPath(GetRectangle()).IsVisible(point);
        }

        public override GraphicsPath GetPath(Rectangle rect)
        {
            var path = new GraphicsPath();
            path.AddEllipse(rect);
            return path;
        }

        public override void Draw(Graphics g, Size offset, HighlightInfo highlightInfo)
        {
            Rectangle rect = GetRectangle(offset);
            // Builds its own ellipse path instead of calling GetPath, so that the using block can
            // dispose of it after drawing.
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(rect);
                GraphicsUtil.DrawAndFillPath(g, path, Color.FromArgb(120, 202, 2), Color.FromArgb(187, 228, 128), 2);
            }
        }

        internal override Size DefaultSize
        {
            get { return DEFAULT_SIZE; }
        }
    }
}

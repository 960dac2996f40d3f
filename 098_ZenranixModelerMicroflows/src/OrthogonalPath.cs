/*
 * A flow line drawn as orthogonal segments, whose layout is kept as a list of integer segment
 * positions stored in the model file. Reset clears the positions, and the middle point comes only
 * from the flow's two connection points.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// A path between 2 objects, consisting of only horizontal and vertical lines. All corners are rounded.
    /// </summary>
    [ModelClass("Microflows", "OrthogonalPath", SdkName = "Microflows$OrthogonalPath")]
    public sealed class OrthogonalPath : Line
    {
        /// <summary>
        /// Owned by this path; changes go through the undo-aware list.
        /// </summary>
        private readonly UndoAwareList<int> segmentPositions;
        public OrthogonalPath(Flow container) : base(container)
        {
            segmentPositions = new UndoAwareList<int>(this);
        }

        [ModelProperty("SegmentPositions", RetentionType.ModelFile, SdkName = "segmentPositions")]
        public IList<int> SegmentPositions
        {
            get { return segmentPositions; }
        }

        public override void Reset()
        {
            // An empty list means no stored segment layout. SequenceFlow calls this after
            // redirecting a flow.
            SegmentPositions.Clear();
        }

        public override Location GetMiddlePoint()
        {
            // The middle point ignores the segment positions: it is the midpoint of the straight
            // line between the two connection points.
            var line = new Microflows.ArrowRenderer.StraightLine(Container.OriginConnectionPoint, Container.DestinationConnectionPoint);
            return line.GetMiddlePoint();
        }

        public void ReplaceSegmentPositions(IList<int> newSegmentPositions)
        {
            // The old positions are cleared first, so the result holds exactly the new list, in
            // its original order.
            this.SegmentPositions.Clear();
            ListUtil.AddRange(this.SegmentPositions, newSegmentPositions);
        }
    }
}

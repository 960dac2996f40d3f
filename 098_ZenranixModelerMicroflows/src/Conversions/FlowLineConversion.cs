/*
 * Runs once over every Flow in storage and builds a line object from the old line type: Rounded
 * becomes a BezierCurve carrying the old control vectors, Orthogonal becomes an OrthogonalPath,
 * and any other type gets no new line. A second pass then runs the inherited FixIDs on each flow.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Microflows.Conversions
{
    public class FlowLineConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "FlowLineConversion";
            }
        }

        public override void Convert(IProject project)
        {
            foreach(Flow flow in project.GetAllStorageObjects<Flow>().ToList())
            {
                switch(flow.OldLineType)
                {
                    case FlowLineType.Rounded:
                        flow.Line = new BezierCurve(flow) { OriginControlVector = flow.OldOriginBezierVector, DestinationControlVector = flow.OldDestinationBezierVector };
                        break;
                    case FlowLineType.Orthogonal:
                        flow.Line = new OrthogonalPath(flow);
                        break;

                }
            }
            // This pass starts only after every flow has been given its line, so it sees all the
            // new line objects.
            foreach (Flow flow in project.GetAllStorageObjects<Flow>())
            {
                FixIDs(flow);
            }
        }
    }
}

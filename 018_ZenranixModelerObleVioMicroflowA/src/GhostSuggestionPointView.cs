/*
 * Draws a ghost suggestion as a dashed line from the origin object's connection point to the
 * suggestion location. An error-handling icon marks the line when the missing flow has custom or
 * continue error handling. When an object is inserted here, the view also creates the sequence
 * flow from the origin object to the new object, entering on the side opposite the origin
 * connection point. It then adds that flow to the microflow, runs the insert expansion, and
 * configures the flow.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.EditStates;
using Zenranix.Modeler.Theming;
using static Zenranix.Modeler.Microflows.ConnectionPoint;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    public class GhostSuggestionPointView : SuggestionPointView<GhostSuggestionPoint>
    {
        private readonly IConnectionPoint connectionPoint;

        public GhostSuggestionPointView(GhostSuggestionPoint suggestionPoint, Location location, IConnectionPoint connectionPoint) : base(suggestionPoint, location) =>
            this.connectionPoint = connectionPoint;

        public override void Draw(Graphics graphics)
        {
            var pen = new Pen(SuggestionPointViewConstants.ICON_COLOR) { DashStyle = DashStyle.Dash };
            graphics.DrawLine(pen, connectionPoint.Point, (Point)Location);

            // Any other error-handling value gets only the dashed line.
            switch (suggestionPoint.MissingMicroflowObjectFlow.ErrorHandling)
            {
                case ErrorHandlingType.CustomWithRollback:
                    SequenceFlow.DrawErrorHandlingIcon(graphics, connectionPoint.Point, Icons.Error_Unscaled);
                    break;
                case ErrorHandlingType.CustomWithoutRollback:
                    SequenceFlow.DrawErrorHandlingIcon(graphics, connectionPoint.Point, Icons.ErrorContinue_Unscaled);
                    break;
                case ErrorHandlingType.ContinueWithoutRollback:
                    SequenceFlow.DrawErrorHandlingIcon(graphics, connectionPoint.Point, Icons.ErrorContinue_Unscaled);
                    break;
            }

            base.Draw(graphics);
        }

        public override TMfObject InsertMicroflowObject<TMfObject>()
        {
            TMfObject mfObject = base.InsertMicroflowObject<TMfObject>();

            MicroflowBase microflow = suggestionPoint.OriginObject.GetMicroflow();
            ConnectionSide destinationConnectionPointSide = OppositeSide(connectionPoint.Side);
            // First throws if the new object has no connection point on the opposite side.
            IConnectionPoint destinationConnectionPoint = mfObject.GetConnectionPoints().First(x => x.Side == destinationConnectionPointSide);
            var sequenceFlow = new SequenceFlow(
                microflow,
                suggestionPoint.OriginObject,
                mfObject,
                originConnectionPointIndex: connectionPoint.Index,
                destinationConnectionPointIndex: destinationConnectionPoint.Index
            );
            sequenceFlow.Init();

            mfObject.GetMicroflow().AddFlow(sequenceFlow);
            new InsertObjectAndFlowExpansion().Expand(mfObject, sequenceFlow);

            ConfigureInsertedFlow(sequenceFlow);

            return mfObject;
        }

        private void ConfigureInsertedFlow(SequenceFlow sequenceFlow)
        {
            // Only one adjustment is made: error-handler flows are marked as such, and every other
            // flow has its case values fixed instead.
            if (suggestionPoint.MissingMicroflowObjectFlow.IsErrorHandler)
            {
                sequenceFlow.SetAsErrorHandler();
            }
            else
            {
                sequenceFlow.FixCaseValues();
            }
        }
    }
}

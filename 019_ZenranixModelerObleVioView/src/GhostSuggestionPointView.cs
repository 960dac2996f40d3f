/*
 * Draws a ghost suggestion point as a dashed line from its origin's connection point. When the
 * point is used, it inserts the new object already wired to the origin. The connection point given
 * at construction is both the start of the line and the origin index of the new flow.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.ObleVio.View
{
	public class GhostSuggestionPointView : SuggestionPointView<GhostSuggestionPoint>
	{
		private readonly IConnectionPoint connectionPoint;

		public GhostSuggestionPointView(GhostSuggestionPoint suggestionPoint, Common.Location location,
			IConnectionPoint connectionPoint) :
			base(suggestionPoint, location) => this.connectionPoint = connectionPoint;

		public override void Draw(Graphics graphics)
		{
			var dashedPen =
				new Pen(SuggestionPointViewConstants.ICON_COLOR) {DashStyle = DashStyle.Dash};
			// The dashed line runs from the origin's connection point to the suggestion point's
			// location.
			graphics.DrawLine(dashedPen, this.connectionPoint.Point, (Point) this.Location);
			var errorHandling = this.suggestionPoint.MissingMicroflowObjectFlow.ErrorHandling;
			// An error handling icon is drawn at the origin end only when the missing flow has an
			// error handling type.
			if (errorHandling.HasValue)
			{
				switch (errorHandling.GetValueOrDefault())
				{
					case ErrorHandlingType.CustomError:
						SequenceFlow.DrawErrorHandlingIcon(
							graphics,
							this.connectionPoint.Point,
							Icons.Error_Unscaled);
						break;
					case ErrorHandlingType.Ignore:
						SequenceFlow.DrawErrorHandlingIcon(
							graphics,
							this.connectionPoint.Point,
							Icons.ErrorContinue_Unscaled);
						break;
					case ErrorHandlingType.RollBack:
						SequenceFlow.DrawErrorHandlingIcon(
							graphics,
							this.connectionPoint.Point,
							Icons.ErrorContinue_Unscaled);
						break;
				}
			}

			// The base point is drawn last, so it sits above the line and the icon.
			base.Draw(graphics);
		}

		public override TMfObject InsertMicroflowObject<TMfObject>()
		{
			var tMfObject = base.InsertMicroflowObject<TMfObject>();
			var microflow = this.suggestionPoint.OriginObject.GetMicroflow();
			// The new object is entered on the side facing the origin. For example, an origin
			// Bottom point connects to the new object's Top point.
			var destinationConnectionPointSide = ConnectionPoint.OppositeSide(this.connectionPoint.Side);
			var destination = tMfObject.GetConnectionPoints().First(
				x => x.Side == destinationConnectionPointSide);
			var sequenceFlow = new SequenceFlow(
				microflow,
				this.suggestionPoint.OriginObject,
				tMfObject,
				this.connectionPoint.Index,
				destination.Index);
			// The flow is initialized and added to the microflow before the expansion step and
			// before its error handler or case values are set.
			sequenceFlow.Init();
			tMfObject.GetMicroflow().AddFlow(sequenceFlow);
			new Microflows.EditStates.InsertObjectAndFlowExpansion().Expand(tMfObject, sequenceFlow);
			this.ConfigureInsertedFlow(sequenceFlow);
			return tMfObject;
		}

		private void ConfigureInsertedFlow(SequenceFlow sequenceFlow)
		{
			// Error handler flows are marked as such; all other flows get their case values fixed
			// instead.
			if (this.suggestionPoint.MissingMicroflowObjectFlow.IsErrorHandler)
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

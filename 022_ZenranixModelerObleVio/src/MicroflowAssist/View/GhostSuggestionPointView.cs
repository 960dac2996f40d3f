/*
 * Suggestion point for a missing flow out of an existing object. Drawing shows a dashed line from
 * the chosen connection point to the suggestion location, plus an error-handling icon where
 * needed. Inserting an object creates it through the base class, then adds a sequence flow from
 * the origin's connection point to the new object's opposite side and configures that flow as an
 * error handler or a normal flow.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.EditStates;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
	public class GhostSuggestionPointView : SuggestionPointView<GhostSuggestionPoint>
	{
		private readonly IConnectionPoint connectionPoint;
			
		public GhostSuggestionPointView(GhostSuggestionPoint suggestionPoint, 
			Common.Location location, IConnectionPoint connectionPoint) : base(suggestionPoint, location)
		{
			this.connectionPoint = connectionPoint;
		}

		public override void Draw(Graphics graphics)
		{
			Pen pen = new Pen(SuggestionPointViewConstants.ICON_COLOR);
			pen.DashStyle = DashStyle.Dash;
			graphics.DrawLine(pen, connectionPoint.Point, Location);
			
			// Only custom and continue-style error handling get an icon; other types show just the
			// dashed line.
			switch (suggestionPoint.MissingMicroflowObjectFlow.ErrorHandling)
			{
				case ErrorHandlingType.Custom:
					SequenceFlow.DrawErrorHandlingIcon(graphics, connectionPoint.Point, Icons.Error_Unscaled);
					break;
				case ErrorHandlingType.CustomWithoutRollBack:
				case ErrorHandlingType.Continue:
					SequenceFlow.DrawErrorHandlingIcon(graphics, connectionPoint.Point, Icons.ErrorContinue_Unscaled);
					break;
			}
			
			// Base drawing runs last, so it paints over the line and icon.
			base.Draw(graphics);
		}

		public override TMfObject InsertMicroflowObject<TMfObject>()
		{
			var microflowObject = base.InsertMicroflowObject<TMfObject>();
			
			var microflow = SuggestionPoint.OriginObject.GetMicroflow();
			var destinationConnectionPointSide = ConnectionPoint.OppositeSide(connectionPoint.Side); 
			// The new flow enters on the side facing the origin point, e.g. leaving Right it
			// enters Left; First throws if the new object has no point on that side.
			var destination = microflowObject.GetConnectionPoints().First(x => x.Side == destinationConnectionPointSide);
			
			var sequenceFlow = new SequenceFlow(microflow, SuggestionPoint.OriginObject, microflowObject, connectionPoint.Index, destination.Index);
			// The flow is initialized before it is added to the microflow; expansion and flow
			// configuration then run on the added flow.
			sequenceFlow.Init();
			
			microflowObject.GetMicroflow().AddFlow(sequenceFlow);
			new InsertObjectAndFlowExpansion().Expand(microflowObject, sequenceFlow);
			ConfigureInsertedFlow(sequenceFlow);

			return microflowObject;
		}

		private void ConfigureInsertedFlow(SequenceFlow sequenceFlow)
		{
			// Error-handler flows are marked as such; only other flows get their case values
			// fixed.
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

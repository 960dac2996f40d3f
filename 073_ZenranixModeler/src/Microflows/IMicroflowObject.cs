/*
 * Contract for an object placed on a microflow canvas: it knows its microflow and scope variables,
 * its size, rectangle and middle point, how to draw itself and its connection points, and its
 * incoming and outgoing flows. It can also check itself into IProblems, delete itself, and list
 * missing flows. ModelInterface ties it to the Microflows and MicroflowObject names.
 */
namespace Zenranix.Modeler.Microflows
{
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using Common;
	using Flows;
	using Storage;

	[ModelInterface("Microflows", "MicroflowObject")]
	public interface IMicroflowObject : IDocumentObject<IMicroflowObjectCollection>
	{
		MicroflowBase GetMicroflow();

		List<Variable> ScopeVariables { get; }

		/// <summary>
		/// Contains is overloaded: this one tests another object, the other tests a Point.
		/// </summary>
		bool Contains(IMicroflowObject obj);

		Size Size { get; set; }

		Rectangle GetRectangle();

		bool Contains(Point point);

		void Draw(Graphics g, Size offset, HighlightInfo highlightInfo);
		Size DefaultBezierVector(int connIndex);

		Point GetMiddlePoint();

		void SetMiddlePoint(Point point);

		Point GetProblemAnchor();

		IReadOnlyList<IConnectionPoint> GetConnectionPoints();
		IReadOnlyList<IConnectionPoint> GetConnectionPoints(Rectangle rect);
		IConnectionPoint GetConnectionPoint(int index);

		GraphicsPath GetPath(Rectangle rect);

		List<SequenceFlow> GetIncomingSequenceFlows();
		List<SequenceFlow> GetOutgoingSequenceFlows();

		IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows();

		List<Flow> GetIncomingFlows();
		void Delete(bool tryToDetach);

		bool AcceptsOutgoingFlow(Flow flow);
		bool AcceptsIncomingFlow(Flow flow);

		IEnumerable<Actions.MicroflowAction> GetActionsDepthFirst(HashSet<IMicroflowObject> visitedObjects);

		List<Flow> GetOutgoingFlows();
		void Check(IProblems problems);
		/// <summary>
		/// Three GetOutgoingSequenceFlows overloads exist: no flag, excludeErrorFlows alone, and
		/// both flags, with the disabled-flow rule in the doc comment below.
		/// </summary>
		List<SequenceFlow> GetOutgoingSequenceFlows(bool excludeErrorFlows);
		/// <summary>
		/// With excludeDisabledFlow set, flows to a disabled object with no enabled object after it are left out too.
		/// </summary>
		List<SequenceFlow> GetOutgoingSequenceFlows(bool excludeErrorFlows, bool excludeDisabledFlow);
		Variable FindScopeVariable(string variableName);
		void DrawConnectionPoint(Graphics g, int connIndex, bool active, int zoomPercentage);
		void OnDoubleClick();

		/// <summary>
		/// A Location, separate from the Point values that GetMiddlePoint and SetMiddlePoint use.
		/// </summary>
		Location RelativeMiddlePoint { get; set; }
	}
}

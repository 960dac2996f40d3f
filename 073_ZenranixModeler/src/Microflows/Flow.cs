/*
 * Models a connection between two microflow objects. It holds undo-aware references to its origin
 * and destination, the connection index used at each end, and a bezier vector for each end.
 * Subclasses supply the shape flags and pens. GetFlowLine turns the stored data into a line object
 * that is used for drawing, hit-testing, finding the middle point and rectangle checks. SetOrigin
 * and SetDestination change an end inside one undo step and reset that end's bezier vector. The
 * constructor leaves both vectors at Dimensions.Empty until Init fills them with the endpoints'
 * defaults.
 */
using System;
using Zenranix.Modeler.Undo;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.ArrowRenderer;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Projects;
using static Zenranix.Modeler.Microflows.SplitCondition;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "Flow", SdkName = "Microflows$Flow")]
	public abstract class Flow : DocumentObject<MicroflowBase>, IDeletable, IContextMenu, IFlow
	{
		public const int DEFAULT_ORIGIN_CONNECTION_INDEX = 0;
		public const int DEFAULT_DESTINATION_CONNECTION_INDEX = 0;

		/// <summary>
		/// Each model value is wrapped in UndoAware and bound to this object, so the property
		/// setters below go through it rather than through plain fields.
		/// </summary>
		readonly UndoAware<IMicroflowObject> _origin;
		readonly UndoAware<IMicroflowObject> _destination;
		readonly UndoAware<int> _originConnectionIndex;
		readonly UndoAware<int> _destinationConnectionIndex;
		readonly UndoAware<Dimensions> _originBezierVector;
		readonly UndoAware<Dimensions> _destinationBezierVector;

		internal abstract bool IsCurved { get; }
		protected abstract bool IsDirectional { get; }
		protected abstract Pen NormalPen { get; }
		protected abstract Pen SelectedPen { get; }
		protected abstract Pen HighlightPen { get; }
		protected abstract Pen ErrorPen { get; }

		internal abstract Brush ArrowHeadBrush { get; }
		internal abstract bool ClosedArrowHead { get; }

		public abstract void Check(IProblems problems);
		public abstract void Delete();
		public abstract bool CanBeDeleted();

		protected Flow(MicroflowBase container, [NotNull] IMicroflowObject origin, [NotNull] IMicroflowObject destination,
			int originConnectionIndex, int destinationConnectionIndex)
			: base(container)
		{
			// Both bezier vectors start as Dimensions.Empty. Init or ResetBezierVectors replaces
			// them with values from the endpoints.
			_origin = new UndoAware<IMicroflowObject>(this, origin, false);
			_destination = new UndoAware<IMicroflowObject>(this, destination, false);
			_originConnectionIndex = new UndoAware<int>(this, originConnectionIndex, true);
			_destinationConnectionIndex = new UndoAware<int>(this, destinationConnectionIndex, true);
			_originBezierVector = new UndoAware<Dimensions>(this, Dimensions.Empty, true);
			_destinationBezierVector = new UndoAware<Dimensions>(this, Dimensions.Empty, true);
		}

		/// <summary>
		/// Converts between the drawing Size and the stored Dimensions component by component, so a
		/// Size(30, -20) is kept as Dimensions(30, -20) and read back unchanged.
		/// </summary>
		public Size OriginBezierVector
		{
			get { return new Size(OriginBezierVectorStorage.Width, OriginBezierVectorStorage.Height); }
			set { OriginBezierVectorStorage = new Dimensions(value.Width, value.Height); }
		}

		public Size DestinationBezierVector
		{
			get { return new Size(DestinationBezierVectorStorage.Width, DestinationBezierVectorStorage.Height); }
			set { DestinationBezierVectorStorage = new Dimensions(value.Width, value.Height); }
		}

		[ModelProperty("OriginPointer", RetentionType.Aggregated, StorageType = StorageType.Id, SdkName = "origin")]
		public IMicroflowObject Origin
		{
			get { return _origin.Value; }
			set
			{
				// A flow must always have both ends, so a null origin is rejected before the
				// undo-aware value is touched.
				if (value == null)
					throw new ArgumentNullException("value");
				_origin.Value = value;
			}
		}

		[ModelProperty("DestinationPointer", RetentionType.Aggregated, StorageType = StorageType.Id, SdkName = "destination")]
		public IMicroflowObject Destination
		{
			get { return _destination.Value; }
			set
			{
				// Same rule as Origin: a destination can be replaced but never cleared.
				if (value == null)
					throw new ArgumentNullException("value");
				_destination.Value = value;
			}
		}

		[ModelProperty("OriginConnectionIndex", RetentionType.Storable, SdkName = "originConnectionIndex", Mergeable = true)]
		public int OriginConnectionIndex
		{
			get { return _originConnectionIndex.Value; }
			set { _originConnectionIndex.Value = value; }
		}

		[ModelProperty("DestinationConnectionIndex", RetentionType.Storable, SdkName = "destinationConnectionIndex", Mergeable = true)]
		public int DestinationConnectionIndex
		{
			get { return _destinationConnectionIndex.Value; }
			set { _destinationConnectionIndex.Value = value; }
		}

		[ModelProperty("OriginBezierVector", RetentionType.Storable, SdkName = "originBezierVector", Mergeable = true)]
		Dimensions OriginBezierVectorStorage
		{
			get { return _originBezierVector.Value; }
			set { _originBezierVector.Value = value; }
		}

		[ModelProperty("DestinationBezierVector", RetentionType.Storable, SdkName = "destinationBezierVector", Mergeable = true)]
		Dimensions DestinationBezierVectorStorage
		{
			get { return _destinationBezierVector.Value; }
			set { _destinationBezierVector.Value = value; }
		}

		/// <summary>
		/// Asks the origin object for its connection point at the stored index. The result follows
		/// the object when it moves, because only the index is stored.
		/// </summary>
		public Location OriginConnectionPoint
		{
			get { return Origin.GetConnectionPoint(OriginConnectionIndex).Point; }
		}

		public Location DestinationConnectionPoint
		{
			get { return Destination.GetConnectionPoint(DestinationConnectionIndex).Point; }
		}

		public virtual void OnDoubleClick()
		{
			//nothing by default
		}

		/// <summary>
		/// Returns no problem only when the origin accepts this flow as outgoing and the
		/// destination accepts it as incoming. If either one refuses, the result is CE0709.
		/// </summary>
		private Option<ProblemDescription>
			GetFlowProblem(IMicroflowObject origin, IMicroflowObject destination)
		{
			if (origin.AcceptsOutgoingFlow(this) && destination.AcceptsIncomingFlow(this))
			{
				return Option.None;
			}
			return ProblemDescriptions.CE0709__FLOW_NOT_ACCEPTED_BY_ORIGIN_OR_DESTINATION;
		}

		public virtual Option<ProblemDescription> GetFlowProblem()
		{
			return GetFlowProblem(Origin, Destination);
		}

		protected virtual Option<ProblemDescription> GetFlowWarning()
		{
			return Option.None;
		}

		public void Init()
		{
			ResetBezierVectors();
		}

		/// <summary>
		/// Each flag resets only its own end. Each end gets the default vector its object gives for
		/// the current connection index.
		/// </summary>
		public void ResetBezierVectors(bool resetOrigin = true, bool resetDestination = true)
		{
			if (resetOrigin)
			{
				OriginBezierVector = Origin.DefaultBezierVector(OriginConnectionIndex);
			}

			if (resetDestination)
			{
				DestinationBezierVector = Destination.DefaultBezierVector(DestinationConnectionIndex);
			}
		}

		/// <summary>
		/// The grab handles sit at the tips of the bezier vectors, not at the connection points,
		/// and the 10-pixel radius is adjusted for zoom. The origin is tested first, so when both
		/// handles are within range the origin wins.
		/// </summary>
		public FlowEndPoint GetFlowEndPoint(Point point, int zoomPercentage)
		{
			int threshold = Util.AdjustForZoomOut(zoomPercentage, 10);

			if (Util.Distance(OriginConnectionPoint + OriginBezierVector, point) < threshold)
			{
				return FlowEndPoint.Origin;
			}

			if (Util.Distance(DestinationConnectionPoint + DestinationBezierVector, point) < threshold)
			{
				return FlowEndPoint.Destination;
			}

			return FlowEndPoint.None;
		}

		/// <summary>
		/// Priority is selected, then highlight, then valid, then error. A flow that is selected
		/// and invalid therefore still gets SelectedPen.
		/// </summary>
		internal static Pen GetPen(Flow flow, bool selected, bool valid, bool highlight)
		{
			if (selected)
			{
				return flow.SelectedPen;
			}

			if (highlight)
			{
				return flow.HighlightPen;
			}

			if (valid)
			{
				return flow.NormalPen;
			}

			return flow.ErrorPen;
		}

		/// <summary>
		/// Draws the flow with its own stored ends, offset by the given amount.
		/// </summary>
		internal void Draw(Graphics g, bool drawBeziers, Size offset, Pen drawPen)
		{
			Draw(g, Origin, OriginConnectionIndex, OriginBezierVector,
			     Destination, DestinationConnectionIndex, DestinationBezierVector, offset, drawBeziers, drawPen);
		}

		private void Draw(Graphics g, IMicroflowObject newOrigin, int originConnIndex, Size originBezier, IMicroflowObject newDestination,
		                  int destinationConnIndex, Size destinationBezier, Size offset, bool drawBeziers, Pen drawPen)
		{
			// useNew is true when any origin-side argument differs from the stored value, and it
			// picks every origin-side value. useOld does the same for the destination side. With
			// the stored values passed in, both are false and the stored data is used.
			var useNew = newOrigin != Origin || originConnIndex != OriginConnectionIndex || originBezier != OriginBezierVector;
			var useOld = newDestination != Destination || destinationConnIndex != DestinationConnectionIndex
			             || destinationBezier != DestinationBezierVector;

			var origin = useNew ? newOrigin : Origin;
			var destination = useOld ? newDestination : Destination;

			var originConn = useNew ? originConnIndex : OriginConnectionIndex;
			var destinationConn = useOld ? destinationConnIndex : DestinationConnectionIndex;

			var originBezierVector = useNew ? originBezier : OriginBezierVector;
			var destinationBezierVector = useOld ? destinationBezier : DestinationBezierVector;

			var originPoint = origin.GetConnectionPoint(originConn).Point;
			var destinationPoint = destination.GetConnectionPoint(destinationConn).Point;

			// The offset moves only the connection points. Bezier vectors are relative, so the
			// control points move along with them.
			originPoint.X += offset.Width;
			originPoint.Y += offset.Height;
			destinationPoint.X += offset.Width;
			destinationPoint.Y += offset.Height;

			// A bezier vector of Size.Empty is replaced at draw time by the endpoint's default for
			// that connection index.
			if (originBezierVector == Size.Empty)
			{
				originBezierVector = origin.DefaultBezierVector(originConn);
			}

			if (destinationBezierVector == Size.Empty)
			{
				destinationBezierVector = destination.DefaultBezierVector(destinationConn);
			}

			Draw(g, newOrigin, originPoint, originBezierVector, destinationPoint, destinationBezierVector, drawBeziers, drawPen);
		}

		/// <summary>
		/// Control points are absolute, found by adding each bezier vector to its end point. For
		/// example, an origin at (100, 50) with a vector of (40, 0) gives a control point at (140,
		/// 50). Directional flows get an arrow head filled with ArrowHeadBrush. Curved flows pass
		/// 45f as the last argument and straight flows pass 30f.
		/// </summary>
		private ILine GetFlowLine(PointF originPoint, PointF destinationPoint, Size originBezier, Size destinationBezier)
		{
			if (IsCurved)
			{
				if (IsDirectional)
				{
					return new DirectedCubicBezierCurve(originPoint, destinationPoint, originPoint + originBezier,
					                                    destinationPoint + destinationBezier, ArrowHeadBrush, ClosedArrowHead, 10f, 45f);
				}

				return new CubicBezierCurve(originPoint, destinationPoint, originPoint + originBezier, destinationPoint + destinationBezier);
			}

			if (IsDirectional)
			{
				return new DirectedLine(originPoint, destinationPoint, ArrowHeadBrush, ClosedArrowHead, 10f, 30f);
			}

			return new StraightLine(originPoint, destinationPoint);
		}

		protected virtual void Draw(Graphics g, IMicroflowObject newOrigin, Point originPoint, Size originBezier, Point destinationPoint, Size destinationBezier,
			bool drawBeziers, Pen drawPen)
		{
			var flowLine = GetFlowLine(originPoint, destinationPoint, originBezier, destinationBezier);

			flowLine.Draw(g, drawPen);

			// When drawBeziers is set, the two vectors are drawn in blue from each end point, so
			// the control handles can be seen while editing.
			if (drawBeziers)
			{
				g.DrawLine(Pens.Blue, originPoint, originPoint + originBezier);
				g.DrawLine(Pens.Blue, destinationPoint, destinationPoint + destinationBezier);
			}
		}

		/// <summary>
		/// Uses the same line type as drawing, so the middle point matches what is shown on screen.
		/// </summary>
		public Point GetMiddlePoint()
		{
			return GetMiddlePoint(OriginConnectionPoint, OriginBezierVector, DestinationConnectionPoint, DestinationBezierVector);
		}

		protected Point GetMiddlePoint(Point originPoint, Size originBezier,
			Point destinationPoint, Size destinationBezier)
		{
			return GetFlowLine(originPoint, destinationPoint, originBezier, destinationBezier).GetMiddlePoint();
		}

		/// <summary>
		/// Tests against the undrawn, unoffset geometry built from the stored ends and vectors.
		/// </summary>
		public bool GoesThrough(Rectangle rect)
		{
			return GetFlowLine(OriginConnectionPoint, DestinationConnectionPoint, OriginBezierVector,
			                   DestinationBezierVector).GoesThrough(rect);
		}

		public float GetDistance(Point point)
		{
			return GetFlowLine(OriginConnectionPoint, DestinationConnectionPoint, OriginBezierVector,
			                   DestinationBezierVector).GetDistance(point);
		}

		public void SetDestination(IMicroflowObject newDestination, int connectionIndex)
		{
			// Both changes run inside a single undo step labelled for the destination change.
			// Changing the object resets the bezier vector for the new index. Changing the index
			// resets it again. If neither has changed, nothing is written.
			UndoManager.Do(this, "change destination of flow", () =>
				{
					if (Destination != newDestination)
					{
						Destination = newDestination;
						DestinationBezierVector = Destination.DefaultBezierVector(connectionIndex);
					}
					if(DestinationConnectionIndex != connectionIndex)
					{
						DestinationConnectionIndex = connectionIndex;
						DestinationBezierVector = Destination.DefaultBezierVector(connectionIndex);
					}
				});
		}

		public virtual void SetOrigin(IMicroflowObject newOrigin, int connectionIndex)
		{
			// This mirrors SetDestination for the origin end. When both the object and the index
			// change, the vector is set twice, and the second value, taken from the new origin, is
			// the one kept.
			UndoManager.Do(this, "change origin of flow", () =>
				{
					if (Origin != newOrigin)
					{
						Origin = newOrigin;
						OriginBezierVector = Origin.DefaultBezierVector(connectionIndex);
					}
					if(OriginConnectionIndex != connectionIndex)
					{
						OriginConnectionIndex = connectionIndex;
						OriginBezierVector = Origin.DefaultBezierVector(connectionIndex);
					}
				});
		}

		/// <summary>
		/// By default the context menu has no extra items. Subclasses can return their own.
		/// </summary>
		public virtual List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			return new List<MenuItemModel>();
		}

		/// <summary>
		/// Builds the property grid descriptor from an empty spec for this flow.
		/// </summary>
		public virtual ICustomTypeDescriptor GetCustomProperties()
		{
			return PropertiesControl.GetCustomTypeDescriptor(new EmptyPropertyGridSpec<Flow>(this), this);
		}
	}
}

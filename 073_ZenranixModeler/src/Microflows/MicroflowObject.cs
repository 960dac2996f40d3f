/*
 * Base type for the elements placed on a microflow canvas. It keeps an undo-tracked middle point,
 * stored relative to the container's location, and an undo-tracked size, and from these derives
 * the absolute rectangle, four side connection points and four corner drag handles. Each flow
 * query rescans the owning microflow's full flow list and returns a fresh list. Deleting first
 * tries to splice the object out of a single in/out sequence chain, then removes it with its flows
 * and reports the deletion to the analytics event manager. Subclasses supply the shape, drawing,
 * checks and which flows they accept.
 */
using System;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Analytics;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "MicroflowObjectImpl", SdkName = "Microflows$MicroflowObject")]
	[SelectableElement]
	public abstract class MicroflowObject : DocumentObject<IMicroflowObjectCollection>, IMicroflowObject, IConfigurableByUser
	{
		public const int CONNECTION_POINT_DIAMETER = 8;
		private const int DRAG_HANDLE_SIZE = 8;

		/// <summary>
		/// The position is relative to the container's Location, so moving the container moves its
		/// objects without changing this value; GetMiddlePoint adds the offset back.
		/// </summary>
		private readonly UndoAware<Location> _relativeMiddlePoint;
		private readonly UndoAware<Dimensions> _size;
		[Browsable(false)]
		public List<Variable> ScopeVariables { get; } = new List<Variable>();

		public static readonly Font CaptionFont = Theming.StyleSheet.MicroflowSmallUnscaledFont;
		internal static readonly Brush BlueBrush = new SolidBrush(Color.FromArgb(5, 149, 219));
		internal static readonly Brush CaptionBrush = Theming.StyleSheet.CaptionBrush;

		abstract public void Check(IProblems problems);
		abstract public bool AcceptsIncomingFlow(Flow flow);				
		abstract public bool AcceptsOutgoingFlow(Flow flow);

		abstract internal bool IsResizable { get; }
		abstract internal Size DefaultSize { get; }

		abstract public System.Drawing.Drawing2D.GraphicsPath GetPath(Rectangle rect);
		abstract public void Draw(Graphics g, Size offset, HighlightInfo highlightInfo);

		/// <summary>
		/// Default 20x20 lower bound used by GetMinimumRectangle; subclasses may override it.
		/// </summary>
		protected virtual Size MinimumSize { get; } = new Size(20, 20);

		protected MicroflowObject(IMicroflowObjectCollection container, Location relativeMiddlePoint)
			: base(container)
		{
			this._relativeMiddlePoint = new UndoAware<Location>(this, relativeMiddlePoint, purelyVisual: true);
			// Size starts empty; the three-argument constructor assigns the real size right after
			// this one runs.
			this._size = new UndoAware<Dimensions>(this, Dimensions.Empty, purelyVisual: true);
		}

		internal MicroflowObject(IMicroflowObjectCollection container, Location relativeMiddlePoint, Size size)
			: this(container, relativeMiddlePoint)
		{
			// The initial size goes through UndoManager.JustDo instead of Do, which takes no
			// action description.
			UndoManager.JustDo(this, () => Size = size);
		}

		[ModelProperty("RelativeMiddlePoint", RetentionType.Always, SdkName = "relativeMiddlePoint", Mergeable = true)]
		public Location RelativeMiddlePoint
		{
			get => this._relativeMiddlePoint.Value;
			set => this._relativeMiddlePoint.Value = value;
		}

		/// <summary>
		/// The persisted form of the size; the public Size property converts between this
		/// Dimensions value and System.Drawing.Size.
		/// </summary>
		[ModelProperty("Size", RetentionType.Always, SdkName = "size", Mergeable = true)]
		protected Dimensions SizeStorage
		{
			get => this._size.Value;
			set => this._size.Value = value;
		}

		internal IMicroflowObjectCollectionInternal ContainerInternal
		{
			get { return (IMicroflowObjectCollectionInternal) Container; }
		}

		/// <summary>
		/// Linear scan with exact, case-sensitive name comparison; returns the first match, or null
		/// when none matches.
		/// </summary>
		public Variable FindScopeVariable(string variableName)
		{
			foreach(var var in ScopeVariables)
				if(var.Name == variableName)
					return var;
			return null;
		}

		public void ShowConfigurationDialog()
		{
			EditProperties();
		}

		public virtual IList<string> GetUsedVariables()
		{
			return new List<string>();
		}

		public virtual void OnDoubleClick()
		{
			EditProperties();
		}

		public virtual IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows()
		{
			return new List<MissingMicroflowObjectFlow>();
		}

		/// <summary>
		/// Does nothing by default, so double-click and ShowConfigurationDialog have no effect
		/// unless a subclass overrides this.
		/// </summary>
		internal virtual void EditProperties()
		{
		}

		public void MoveToCollection(IMicroflowObjectCollection newCollection)
		{
			// Moving into the collection that already holds the object is a no-op.
			if (newCollection.Objects.Contains(this))
				return;
			// The absolute point is captured before removal because it depends on the old
			// container's location. For example, with the container at (100,50) and a relative
			// point of (20,10), (120,60) is passed to the new collection.
			var middlePoint = GetMiddlePoint();
			this.ContainerInternal.RemoveMicroflowObject(this);
			newCollection.AddMicroflowObject(this, middlePoint);
		}

		public List<Flow> GetIncomingFlows()
		{
			var list = new List<Flow>();
			// Every call walks all flows of the microflow, so the cost grows with the flow count.
			foreach (Flow flow in ContainerInternal.GetMicroflow().Flows)
			{
				if (flow.Destination == this)
					list.Add(flow);
			}
			return list;
		}

		public List<Flow> GetOutgoingFlows()
		{
			var list = new List<Flow>();
			foreach (Flow flow in ContainerInternal.GetMicroflow().Flows)
			{
				if (flow.Origin == this)
					list.Add(flow);
			}
			return list;
		}

		public List<SequenceFlow> GetIncomingSequenceFlows()
		{
			var list = new List<SequenceFlow>();
			foreach (SequenceFlow flow in ContainerInternal.GetMicroflow().GetSequenceFlows())
			{
				if (flow.Destination == this)
					list.Add(flow);
			}
			return list;
		}

		public List<SequenceFlow> GetOutgoingSequenceFlows()
		{
			return this.GetOutgoingSequenceFlows(false);
		}

		public List<SequenceFlow> GetOutgoingSequenceFlows(bool excludeErrorFlows)
		{
			return GetOutgoingSequenceFlows(excludeErrorFlows, false);
		}

		/// <summary>
		/// With excludeDisabledFlow set, a flow is left out when its destination is disabled and no
		/// enabled object follows it.
		/// </summary>
		public List<SequenceFlow> GetOutgoingSequenceFlows(bool excludeErrorFlows, bool excludeDisabledFlow)
		{
			var list = new List<SequenceFlow>();
			foreach (SequenceFlow flow in ContainerInternal.GetMicroflow().GetSequenceFlows())
			{
				if (flow.Origin != this)
					continue;

				// Error-handler flows are dropped only when excludeErrorFlows is set.
				// Disabled-path flows are dropped only when excludeDisabledFlow is set and the
				// destination reports no enabled destination.
				if ((!excludeErrorFlows || !flow.IsErrorHandler()) && (!excludeDisabledFlow || flow.Destination.HasEnabledDestination()))
					list.Add(flow);
			}
			return list;
		}

		public MicroflowBase GetMicroflow()
		{
			return ContainerInternal.GetMicroflow();
		}

		/// <summary>
		/// True for the object itself, or when obj sits inside a loop that this object contains.
		/// The check climbs one loop level per recursion: for an action in loop L inside loop M,
		/// M.Contains(action) tests L, then M, and returns true.
		/// </summary>
		public bool Contains(IMicroflowObject obj)
		{
			if (obj == null)
				return false;

			if (Object.ReferenceEquals(this, obj))
				return true;

			// When the enclosing container's owner is not a LoopedActivity, the climb stops and
			// the result is false.
			var loopObject = obj.Container.Container as LoopedActivity;
			return loopObject != null && Contains(loopObject);
		}

		internal IEnumerable<Flow> GetInvolvingFlows()
		{
			var list = new List<Flow>();
			foreach (Flow flow in ContainerInternal.GetMicroflow().Flows)
			{
				// Thanks to Contains, a flow counts when either end is this object or any object
				// nested inside it.
				if (Contains(flow.Origin) || Contains(flow.Destination))
					list.Add(flow);
			}
			return list;
		}

		internal bool CanDetachFromFlow()
		{
			// The no-argument overload keeps error flows, so an error-handler outgoing flow also
			// counts toward the single outgoing flow.
			return GetIncomingSequenceFlows().Count == 1 && GetOutgoingSequenceFlows().Count == 1;
		}

		public void DetachFromFlow()
		{
			// The whole rewiring is recorded as one undo step.
			UndoManager.Do(this, "detach " + Description.Type(this, true) + " from flow", delegate
			{
				SequenceFlow incomingFlow = this.GetIncomingSequenceFlows()[0];
				SequenceFlow outgoingFlow = this.GetOutgoingSequenceFlows()[0];
                // The incoming flow is re-attached to whichever side of the next object lies
                // nearest its origin point.
                int index = ComputeConnectionIndex(incomingFlow.Origin, incomingFlow.OriginConnectionIndex, outgoingFlow.Destination, outgoingFlow.Destination.GetRectangle());
				incomingFlow.SetDestination(outgoingFlow.Destination, index );

                // Once the outgoing flow is removed, the object has no sequence flows left, so the
                // removal that follows drops no chain links.
                GetMicroflow().RemoveFlow(outgoingFlow);
			});
		}

		public virtual void Delete()
		{
			Delete(true);
		}

		public void Delete(bool tryToDetach)
		{
			// CanDetachFromFlow is evaluated even when tryToDetach is false; detaching keeps the
			// predecessor and successor connected.
			if (CanDetachFromFlow() && tryToDetach)
				DetachFromFlow();

			// ID and document are read before the object leaves its container, because the
			// analytics call needs them afterwards.
			var objectId = ID;
			var document = GetDocument();
			ContainerInternal.RemoveIncludingFlows(this);

			Utility.DIContainer.ServiceLocator.Resolve<IMicroflowAnalyticsEventManager>().RegisterMicroflowObjectDeleted(objectId, document);
		}

		public virtual bool CanBeDeleted()
		{
			return true;
		}

		public virtual List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			return ProblemHighlight.GetContextMenuItems(this).ToList();
		}

		public Size Size
		{
			get { return new Size(SizeStorage.Width, SizeStorage.Height); }
			set { SizeStorage = new Dimensions(value.Width, value.Height);  }
		}

		public Rectangle GetRectangle()
		{
			return Util.GetRectangle(GetMiddlePoint(), this.Size);
		}

		protected Rectangle GetRectangle(Size offset)
		{
			Rectangle rect = GetRectangle();
			rect.Location += offset;
			return rect;
		}

		public virtual bool Contains(Point point)
		{
			return GetRectangle().Contains(point);
		}

		/// <summary>
		/// Returns the smallest allowed rectangle while dragging a handle. It is centered on the
		/// middle point when keepMiddlePoint is set; otherwise it is anchored at the corner
		/// opposite the handle. For example, rect (10,10,100,60) with the TopLeft handle gives
		/// location (110-20, 70-20) = (90,50), so the bottom-right corner stays fixed.
		/// </summary>
		internal virtual Rectangle GetMinimumRectangle(bool keepMiddlePoint, DragHandle handle)
		{
			Rectangle rect = GetRectangle();

			if (keepMiddlePoint)
				return Util.GetRectangle(GetMiddlePoint(), this.MinimumSize);

			Rectangle minRect = new Rectangle(rect.Location, this.MinimumSize);

			// BottomRight and None fall through and keep the top-left location.
			switch (handle)
			{
				case DragHandle.TopLeft:
					minRect.Location = new Point(rect.Right - this.MinimumSize.Width, rect.Bottom - this.MinimumSize.Height);
					break;
				case DragHandle.TopRight:
					minRect.Location = new Point(rect.Left, rect.Bottom - this.MinimumSize.Height);
					break;
				case DragHandle.BottomLeft:
					minRect.Location = new Point(rect.Right - this.MinimumSize.Width, rect.Top);
					break;
			}

			return minRect;
		}

		/// <summary>
		/// Indices 0 to 3 match the top, right, bottom and left points built in
		/// GetConnectionPoints. Each vector points 15 units outward from its side; any other index
		/// yields a zero vector.
		/// </summary>
		public virtual Size DefaultBezierVector(int connIndex)
		{
			var size = new Size(0, 0);
			switch (connIndex)
			{
				case 0:
					size.Height = -15;
					break;
				case 1:
					size.Width = 15;
					break;
				case 2:
					size.Height = 15;
					break;
				case 3:
					size.Width = -15;
					break;
			}
			return size;
		}

		public virtual IReadOnlyList<IConnectionPoint> GetConnectionPoints()
		{
			return GetConnectionPoints(GetRectangle());
		}

		/// <summary>
		/// Builds four points at the side midpoints of the given rectangle, indexed 0 top, 1 right,
		/// 2 bottom, 3 left. Passing a rectangle other than the current one lets callers test a
		/// proposed placement.
		/// </summary>
		public virtual IReadOnlyList<IConnectionPoint> GetConnectionPoints(Rectangle rect)
		{
			var list = new List<IConnectionPoint>();
			Point middlePoint = Util.GetMiddlePoint(rect);
			list.Add(new ConnectionPoint(this, new Point(middlePoint.X, rect.Top), ConnectionPoint.ConnectionSide.Top, 0));
			list.Add(new ConnectionPoint(this, new Point(rect.Right, middlePoint.Y), ConnectionPoint.ConnectionSide.Right, 1));
			list.Add(new ConnectionPoint(this, new Point(middlePoint.X, rect.Bottom), ConnectionPoint.ConnectionSide.Bottom, 2));
			list.Add(new ConnectionPoint(this, new Point(rect.Left, middlePoint.Y), ConnectionPoint.ConnectionSide.Left, 3));
			return list;
		}

		public IConnectionPoint GetConnectionPoint(int index)
		{
			// Returns null when no connection point has the given index.
			return GetConnectionPoints().FirstOrDefault(x => x.Index == index);
		}

		public virtual Point GetMiddlePoint()
		{
			// Converts the stored relative point to absolute coordinates; SetMiddlePoint below
			// applies the inverse subtraction.
			return new Point(RelativeMiddlePoint.X + Container.Container.Location.X, RelativeMiddlePoint.Y + Container.Container.Location.Y);
		}

		public virtual void SetMiddlePoint(Point p)
		{
			RelativeMiddlePoint = new Location(p.X - Container.Container.Location.X, p.Y - Container.Container.Location.Y);
		}

		/// <summary>
		/// Chooses the connection point of newFlowObj, laid out on rect, that lies closest to the
		/// origin's connection point. The strict comparison keeps the earlier index on ties, and 0
		/// is returned when there are no points.
		/// </summary>
		internal static int ComputeConnectionIndex(IMicroflowObject origin, int originConnIndex, IMicroflowObject newFlowObj, Rectangle rect)
		{
			double minDist = Double.PositiveInfinity;
			int connIndex = 0;

            Point pointOfOrigin = origin.GetConnectionPoint(originConnIndex).Point;

            foreach (IConnectionPoint cp in newFlowObj.GetConnectionPoints(rect))
			{
				double dist = Distance.ToPoint(pointOfOrigin, cp.Point);
				if (dist < minDist)
				{
					connIndex = cp.Index;
					minDist = dist;
				}
			}

			return connIndex;
		}

		public void DrawConnectionPoint(Graphics g, int connIndex, bool active, int zoomPercentage)
		{
			// The marker is scaled for zoom and centered on the point; with an odd diameter,
			// integer halving shifts it by at most one pixel.
			int diameter = Util.AdjustForZoomOut(zoomPercentage, CONNECTION_POINT_DIAMETER);
			int r = diameter / 2;
			Point p = GetConnectionPoint(connIndex).Point;
			g.FillEllipse(active ? Brushes.Gray : Brushes.White, p.X - r, p.Y - r, diameter, diameter);
			g.DrawEllipse(Pens.Gray, p.X - r, p.Y - r, diameter, diameter);
		}

		public DragHandle FindDragHandle(Point point, int zoomPercentage)
		{
			// The hit radius is 10, scaled for zoom. Corners are tested in fixed order, so when
			// handles lie close together on a small object, the first corner within range wins.
			int size = Util.AdjustForZoomOut(zoomPercentage, 10);
			if (Util.Distance(Util.GetMiddlePoint(this.GetTopLeftHandle(zoomPercentage)), point) < size)
				return DragHandle.TopLeft;
			if (Util.Distance(Util.GetMiddlePoint(this.GetTopRightHandle(zoomPercentage)), point) < size)
				return DragHandle.TopRight;
			if (Util.Distance(Util.GetMiddlePoint(this.GetBottomLeftHandle(zoomPercentage)), point) < size)
				return DragHandle.BottomLeft;
			if (Util.Distance(Util.GetMiddlePoint(this.GetBottomRightHandle(zoomPercentage)), point) < size)
				return DragHandle.BottomRight;
			return DragHandle.None;
		}

		internal Rectangle GetHandle(DragHandle handle, int zoomPercentage)
		{
			if (handle == DragHandle.TopLeft)
				return this.GetTopLeftHandle(zoomPercentage);
			if (handle == DragHandle.TopRight)
				return this.GetTopRightHandle(zoomPercentage);
			if (handle == DragHandle.BottomLeft)
				return this.GetBottomLeftHandle(zoomPercentage);
			// Any other value, None included, maps to the bottom-right handle.
			return this.GetBottomRightHandle(zoomPercentage);
		}

		/// <summary>
		/// Each handle is a square placed just outside its corner, touching the rectangle only
		/// diagonally.
		/// </summary>
		private Rectangle GetTopLeftHandle(int zoomPercentage)
		{
			Rectangle rect = this.GetRectangle();
			int size = Util.AdjustForZoomOut(zoomPercentage, DRAG_HANDLE_SIZE);
			return new Rectangle(rect.X - size, rect.Y - size, size, size);
		}

		private Rectangle GetTopRightHandle(int zoomPercentage)
		{
			Rectangle rect = this.GetRectangle();
			int size = Util.AdjustForZoomOut(zoomPercentage, DRAG_HANDLE_SIZE);
			return new Rectangle(rect.Right, rect.Y - size, size, size);
		}

		private Rectangle GetBottomLeftHandle(int zoomPercentage)
		{
			Rectangle rect = this.GetRectangle();
			int size = Util.AdjustForZoomOut(zoomPercentage, DRAG_HANDLE_SIZE);
			return new Rectangle(rect.X - size, rect.Y + this.Size.Height, size, size);
		}

		private Rectangle GetBottomRightHandle(int zoomPercentage)
		{
			Rectangle rect = this.GetRectangle();
			int size = Util.AdjustForZoomOut(zoomPercentage, 8);
			return new Rectangle(rect.Right, rect.Y + this.Size.Height, size, size);
		}

		internal virtual void Resize(Rectangle outlineRectangle, DragHandle nearestHandle, bool shiftPressed)
		{
			// The undo step is registered on the container rather than on this object; the size is
			// set before the middle point, and the object is then brought to the front.
			UndoManager.Do(this.Container, "resize flow object", delegate
			{
                    this.Size = outlineRectangle.Size;
                this.SetMiddlePoint(Util.GetMiddlePoint(outlineRectangle));
                this.ContainerInternal.MoveToFront(this, outlineRectangle);
			});
		}

		public virtual System.ComponentModel.ICustomTypeDescriptor GetCustomProperties()
		{
			return PropertiesControl.GetCustomTypeDescriptor(new EmptyPropertyGridSpec<MicroflowObject>(this), this);
		}

		protected static void DrawEllipse(System.Drawing.Graphics graphics, Rectangle rect, System.Drawing.Color borderColor, System.Drawing.Color fillColor)
		{
			// The path is disposed after drawing; the border is drawn two units wide.
			using (var path = new GraphicsPath())
			{
				path.AddEllipse(rect);
				GraphicsUtil.DrawAndFillPath(graphics, path, borderColor, fillColor, 2, false);
			}
		}

		/// <summary>
		/// The caller-owned visited set stops cycles and makes each object contribute at most once
		/// per set. Only this object's own check runs eagerly; successors are visited lazily while
		/// the result is enumerated.
		/// </summary>
		public IEnumerable<MicroflowAction> GetActionsDepthFirst(HashSet<IMicroflowObject> visitedObjects)
		{
			if (!visitedObjects.Add(this))
				return Enumerable.Empty<MicroflowAction>();

			return GetActionsDepthFirstInner(visitedObjects);
		}

		internal virtual IEnumerable<MicroflowAction> GetActionsDepthFirstInner(HashSet<IMicroflowObject> visitedObjects)
		{
			// Follows every outgoing flow, error flows included, and concatenates what each
			// destination yields.
			return GetOutgoingFlows().SelectMany(flow => flow.Destination.GetActionsDepthFirst(visitedObjects));
		}

		public virtual Point GetProblemAnchor()
		{
			// Problem markers are anchored at the top-right corner of the object's rectangle.
			return GetRectangle().GetTopRight();
		}
	}
}

/*
 * Shared base for elements placed in a microflow: position and size stored as undo-aware model
 * properties, flow queries, geometry and deletion. Position is kept relative to the container's
 * owner, and GetMiddlePoint adds that owner's location to get the absolute coordinates used by
 * bounds, connection points and resizing. Each flow query scans all flows of the owning microflow
 * and filters them by origin or destination. Subclasses supply checking, flow acceptance and
 * resizability, and may override connection points and traversal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Analytics;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Microflows
{
	[SelectableElement]
	[ModelClass("Microflows", "MicroflowObjectImpl", SdkName = "Microflows$MicroflowObject")]
	public abstract class MicroflowObject : DocumentObject<IMicroflowObjectCollection>,
		IMicroflowObject,
		IDeletable
	{
		private readonly UndoAware<Location> _relativeMiddlePoint;
		private readonly UndoAware<Dimensions> _size;

		public abstract void Check(IProblems problems);

		public abstract bool AcceptsIncomingFlow(Flow flow);

		public abstract bool AcceptsOutgoingFlow(Flow flow);

		public abstract bool IsResizable { get; }

		/// <summary>
		/// Casts Container to the internal collection interface, which gives access to the owning
		/// microflow and to removal.
		/// </summary>
		internal IMicroflowObjectCollectionInternal ContainerInternal =>
			(IMicroflowObjectCollectionInternal)Container;

		/// <summary>
		/// Returns the first scope variable whose name matches exactly, or null.
		/// </summary>
		public Variable FindScopeVariable(string variableName)
		{
			foreach (var variable in ScopeVariables)
			{
				if (variable.Name == variableName)
				{
					return variable;
				}
			}

			return null;
		}

		public virtual IList<string> GetUsedVariables()
		{
			return new List<string>();
		}

		public virtual IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows()
		{
			return new List<MissingMicroflowObjectFlow>();
		}

		/// <summary>
		/// Does nothing if the object is already in the target collection. The absolute middle
		/// point is read before removal because GetMiddlePoint depends on the current container's
		/// location.
		/// </summary>
		public void MoveToCollection(IMicroflowObjectCollection newCollection)
		{
			if (newCollection.Objects.Contains(this))
			{
				return;
			}

			var middlePoint = GetMiddlePoint();
			ContainerInternal.RemoveMicroflowObject(this);
			newCollection.AddMicroflowObject(this, middlePoint);
		}

		#region interface: [IMicroflowObject]

		public List<Flow> GetIncomingFlows()
		{
			var result = new List<Flow>();
			foreach (var flow in ContainerInternal.GetMicroflow().Flows)
			{
				if (flow.Destination == this)
				{
					result.Add(flow);
				}
			}

			return result;
		}

		public List<Flow> GetOutgoingFlows()
		{
			var result = new List<Flow>();
			foreach (var flow in ContainerInternal.GetMicroflow().Flows)
			{
				if (flow.Origin == this)
				{
					result.Add(flow);
				}
			}

			return result;
		}

		public List<SequenceFlow> GetIncomingSequenceFlows()
		{
			return GetIncomingSequenceFlows(false);
		}

		/// <summary>
		/// Error-handler flows are dropped only when excludeErrorFlows is set. Flows whose
		/// destination has no enabled destination are dropped only when excludeDisabledFlow is set.
		/// </summary>
		public List<SequenceFlow> GetOutgoingSequenceFlows(bool excludeErrorFlows = false,
			bool excludeDisabledFlow = false)
		{
			var result = new List<SequenceFlow>();
			foreach (var flow in ContainerInternal.GetMicroflow().GetSequenceFlows())
			{
				if (flow.Origin == this)
				{
					var errorFlowNeeded = !excludeErrorFlows || !flow.IsErrorHandler();
					var disabledFlowNeeded = !excludeDisabledFlow || flow.Destination.HasEnabledDestination();
					if (errorFlowNeeded && disabledFlowNeeded)
					{
						result.Add(flow);
					}
				}
			}

			return result;
		}

		public List<SequenceFlow> GetIncomingSequenceFlows(bool excludeDisabledFlow)
		{
			var result = new List<SequenceFlow>();
			foreach (var flow in ContainerInternal.GetMicroflow().GetSequenceFlows())
			{
				if (flow.Destination == this)
				{
					if (!excludeDisabledFlow || flow.Origin.HasEnabledOrigin())
					{
						result.Add(flow);
					}
				}
			}

			return result;
		}

		public MicroflowBase GetMicroflow()
		{
			return ContainerInternal.GetMicroflow();
		}

		/// <summary>
		/// True for the object itself, or when obj sits in the body of a looped activity that this
		/// object contains. The recursion walks outward one loop at a time, so a loop contains
		/// objects at any nesting depth.
		/// </summary>
		public bool Contains(IMicroflowObject obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (this == obj)
			{
				return true;
			}

			if (obj.Container.Container is LoopedActivity loopedActivity)
			{
				return Contains(loopedActivity);
			}

			return false;
		}

		/// <summary>
		/// Collects flows that touch this object or anything nested inside it, using Contains on
		/// both ends of each flow.
		/// </summary>
		IEnumerable<Flow> IMicroflowObject.GetInvolvingFlows()
		{
			var result = new List<Flow>();
			foreach (var flow in ContainerInternal.GetMicroflow().Flows)
			{
				if (Contains(flow.Origin) || Contains(flow.Destination))
				{
					result.Add(flow);
				}
			}

			return result;
		}

		/// <summary>
		/// Requires exactly one incoming and one outgoing sequence flow, and their far ends must
		/// differ. Otherwise splicing them would give a flow from an object back to itself.
		/// </summary>
		public bool CanDetachFromFlow()
		{
			var incomingSequenceFlows = GetIncomingSequenceFlows();
			var outgoingSequenceFlows = GetOutgoingSequenceFlows();
			return
				incomingSequenceFlows.Count == 1 &&
				outgoingSequenceFlows.Count == 1 &&
				incomingSequenceFlows[0].Origin != outgoingSequenceFlows[0].Destination;
		}

		/// <summary>
		/// Precondition: CanDetachFromFlow is true, or the list indexing fails. In one undo step,
		/// the incoming flow is redirected to the outgoing flow's destination at the connection
		/// point nearest the incoming origin's point, and the outgoing flow is removed.
		/// </summary>
		public void DetachFromFlow()
		{
			UndoManager.Do(this, Localizations.I18n("detach {0} from flow", Description.Type(this, true)),
				() =>
				{
					var incomingFlow = GetIncomingSequenceFlows()[0];
					var outgoingFlow = GetOutgoingSequenceFlows()[0];
					var connIndex = ComputeConnectionIndex(incomingFlow.Origin, incomingFlow.OriginConnectionIndex,
						outgoingFlow.Destination);
					incomingFlow.SetDestination(outgoingFlow.Destination, connIndex);
					GetMicroflow().RemoveFlow(outgoingFlow);
				});
		}

		public virtual void Delete()
		{
			Delete(true);
		}

		/// <summary>
		/// Detaching runs first so the neighbours stay connected, and then the object and its flows
		/// are removed. The ID and document are read before removal and passed to the analytics
		/// event.
		/// </summary>
		public void Delete(bool tryToDetach)
		{
			if (CanDetachFromFlow() && tryToDetach)
			{
				DetachFromFlow();
			}
			var id = ID;
			var document = GetDocument();
			ContainerInternal.RemoveIncludingFlows(this);
			DIContainer.ServiceLocator.ObsoleteResolve<IMicroflowAnalyticsEventManager>()
				.RegisterMicroflowObjectDeleted(id, document);
		}

		public virtual bool CanBeDeleted()
		{
			return true;
		}

		#region computed properties

		public Dimensions Size
		{
			get { return SizeStorage; }
			set { SizeStorage = value; }
		}

		#endregion

		#region Geometry methods

		public Bounds GetBounds()
		{
			// note: this is not relative to the microflow!
			return new Bounds(GetMiddlePoint(), Size);
		}

		/// <summary>
		/// Connection indices 0 to 3 are top, right, bottom and left, matching GetConnectionPoints;
		/// any other index yields Dimensions.Empty.
		/// </summary>
		public virtual Dimensions DefaultBezierVector(int connIndex)
		{
			switch (connIndex)
			{
				// Top
				case 0:
					return new Dimensions(0, -15);
				// Right
				case 1:
					return new Dimensions(15, 0);
				// Bottom
				case 2:
					return new Dimensions(0, 15);
				// Left
				case 3:
					return new Dimensions(-15, 0);
				default:
					return Dimensions.Empty;
			}
		}

		#endregion

		#region connecting by flow

		/// <summary>
		/// Places one point at the middle of each side of the bounding box. For middle (100,50) and
		/// size 90 by 60 the points are top (100,20), right (145,50), bottom (100,80) and left
		/// (55,50).
		/// </summary>
		public virtual IReadOnlyList<IConnectionPoint> GetConnectionPoints()
		{
			var middle = GetMiddlePoint();
			var x = middle.X - Size.Width / 2;
			var y = middle.Y - Size.Height / 2;
			var xx = x + Size.Width;
			var yy = y + Size.Height;

			return new List<IConnectionPoint>
			{
				new ConnectionPoint(this, new Location(middle.X, y), ConnectionPoint.ConnectionSide.Top, 0),
				new ConnectionPoint(this, new Location(xx, middle.Y), ConnectionPoint.ConnectionSide.Right, 1),
				new ConnectionPoint(this, new Location(middle.X, yy), ConnectionPoint.ConnectionSide.Bottom, 2),
				new ConnectionPoint(this, new Location(x, middle.Y), ConnectionPoint.ConnectionSide.Left, 3)
			};
		}

		/// <summary>
		/// Returns null when no point has that index.
		/// </summary>
		public IConnectionPoint GetConnectionPoint(int index)
		{
			return GetConnectionPoints().FirstOrDefault(x => x.Index == index);
		}

		public virtual Location GetMiddlePoint()
		{
			return RelativeMiddlePoint + Container.Container.Location;
		}

		public virtual void SetMiddlePoint(Location absoluteMiddlePoint)
		{
			RelativeMiddlePoint = absoluteMiddlePoint - Container.Container.Location;
		}

		/// <summary>
		/// Returns the index of newFlowObj's connection point that lies closest to the origin's
		/// given point. The strict comparison keeps the earlier point on ties, and 0 is returned
		/// when there are no points.
		/// </summary>
		public static int ComputeConnectionIndex(IMicroflowObject origin, int originConnIndex,
			IMicroflowObject newFlowObj)
		{
			var minDistance = double.PositiveInfinity;
			var bestConnIndex = 0;

			var origLoc = origin.GetConnectionPoint(originConnIndex).Location;
			foreach (var newConnPoint in newFlowObj.GetConnectionPoints())
			{
				var newLoc = newConnPoint.Location;
				var distance = Util.Distance(origLoc, newLoc);
				if (distance < minDistance)
				{
					bestConnIndex = newConnPoint.Index;
					minDistance = distance;
				}
			}

			return bestConnIndex;
		}

		#endregion

		/// <summary>
		/// Size and middle point change inside one undo step on the container, so an undo restores
		/// both.
		/// </summary>
		public virtual void Resize(Bounds newBounds, DragHandle nearestHandle, bool shiftPressed)
		{
			UndoManager.Do(Container, "resize flow object", () =>
			{
				Size = newBounds.Size;
				SetMiddlePoint(newBounds.Middle);
			});
		}

		/// <summary>
		/// The visited set stops the walk at objects already seen, so cycles in the flow graph end,
		/// and objects seen before contribute nothing.
		/// </summary>
		public IEnumerable<MicroflowAction> GetActionsDepthFirst(HashSet<IMicroflowObject> visitedObjects)
		{
			if (!visitedObjects.Add(this))
			{
				return Enumerable.Empty<MicroflowAction>();
			}

			return GetActionsDepthFirstInner(visitedObjects);
		}

		/// <summary>
		/// Follows every outgoing flow, not only sequence flows, and concatenates the actions found
		/// from each destination.
		/// </summary>
		internal virtual IEnumerable<MicroflowAction> GetActionsDepthFirstInner(
			HashSet<IMicroflowObject> visitedObjects)
		{
			return GetOutgoingFlows()
				.SelectMany(flow => flow.Destination.GetActionsDepthFirst(visitedObjects));
		}

		#endregion

		/// <summary>
		/// Searched by FindScopeVariable and by subclasses; this class only creates the empty list.
		/// </summary>
		[Browsable(false)]
		public List<Variable> ScopeVariables { get; } = new List<Variable>();

		protected MicroflowObject(IMicroflowObjectCollection container, Location relativeMiddlePoint)
			: base(container)
		{
			_relativeMiddlePoint = new UndoAware<Location>(this, relativeMiddlePoint, true);
			_size = new UndoAware<Dimensions>(this, Dimensions.Empty, true);
		}

		/// <summary>
		/// Sets the given size through UndoManager.JustDo after the other constructor has created
		/// the undo-aware fields.
		/// </summary>
		internal MicroflowObject(IMicroflowObjectCollection container, Location relativeMiddlePoint, Dimensions size)
			: this(container, relativeMiddlePoint)
		{
			UndoManager.JustDo(this, () => Size = size);
		}

		[ModelProperty("RelativeMiddlePoint", RetentionType.Default, SdkName = "relativeMiddlePoint", Mergeable = true)]
		public Location RelativeMiddlePoint
		{
			get { return _relativeMiddlePoint.Value; }
			set { _relativeMiddlePoint.Value = value; }
		}

		/// <summary>
		/// Holds the stored size behind the public Size property; it is protected so subclasses
		/// such as InheritanceSplit can set it directly.
		/// </summary>
		[ModelProperty("Size", RetentionType.Default, SdkName = "size", Mergeable = true)]
		protected Dimensions SizeStorage
		{
			get { return _size.Value; }
			set { _size.Value = value; }
		}
	}
}

/*
 * Holds the ordered objects of a microflow or loop and wraps each addition and removal in
 * UndoManager.Do, so each becomes one undoable step. Adding an object first detaches it from any
 * container that still holds it. It then sets the object's container and optional position and
 * runs post-insert handling. Recursive walks descend into the collections of looped activities,
 * and ForeachObjectDo can also follow microflow call actions into the microflows they call.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using System;

namespace Zenranix.Modeler.Microflows {
	[ModelClass("Microflows", "MicroflowObjectCollection", SdkName = "Microflows$MicroflowObjectCollection")]
	public sealed class MicroflowObjectCollection : DocumentObject<IMicroflowOrLoop>, IMicroflowObjectCollectionInternal {
		/// <summary>
		/// Undo-aware backing list, also exposed to storage through ObjectsStorage.
		/// </summary>
		private readonly UndoAwareList<IMicroflowObject> objects;

		public MicroflowObjectCollection(IMicroflowOrLoop container)
			: base(container) {
			this.objects = new UndoAwareList<IMicroflowObject>(this);
		}

		/// <summary>
		/// ToList builds a new list on each access, so callers can iterate it while the collection
		/// changes.
		/// </summary>
		public IReadOnlyCollection<IMicroflowObject> Objects => this.objects.ToList();

		public MicroflowBase GetMicroflow() {
			return this.Container.GetMicroflow();
		}

		/// <summary>
		/// The flow is built before the undo step. The step then adds the object, registers the
		/// flow on the microflow and sets the remaining case value, so undo reverses all three
		/// together.
		/// </summary>
		public SequenceFlow AddObjectAndFlow(IMicroflowObject originObject, IMicroflowObject flowObj, int originIndex, int destinationIndex, Location? absolutePosition = null) {
			var flow = new SequenceFlow(this.GetMicroflow(), originObject, flowObj, originIndex, destinationIndex);
			UndoManager.Do(this, "add {0} and {1}".I18N(Description.Type(flow, true), Description.Type(flowObj, true)), delegate {
				this.AddMicroflowObject(flowObj, absolutePosition);
				this.GetMicroflow().AddFlow(flow);
				flow.SetRemainingCaseValueIfUnique();
			});
			return flow;
		}

		public void AddMicroflowObject(IMicroflowObject flowObj, Location? absolutePosition = null) {
			UndoManager.Do(this.GetDocument(), "add {0}".I18N(Description.Type(flowObj, true)), delegate { this.UnsafeAddMicroflowObject(flowObj, absolutePosition); });
		}
		/// <summary>
		/// Adds all objects in one undo step; passing false for triggerPostInsert skips
		/// PostInsertUtils for each of them.
		/// </summary>
		public void AddMicroflowObjects(IEnumerable<IMicroflowObject> flowObjects, bool triggerPostInsert = true) {
			UndoManager.Do(this.GetDocument(), "add microflow objects", delegate {
				foreach (var flowObj in flowObjects) {
					this.UnsafeAddMicroflowObject(flowObj, triggerPostInsert: triggerPostInsert);
				}
			});
		}

		private void UnsafeAddMicroflowObject(IMicroflowObject flowObj, Location? absoluteLocation = null, bool triggerPostInsert = true) {
			// Removing the object from its previous container makes this a move rather than a
			// duplicate. If that container is this one, the object is taken out and appended again
			// at the end.
			if (flowObj.Container?.Contains(flowObj) == true) {
				flowObj.Container.RemoveMicroflowObject(flowObj);
			}
			flowObj.Container = this;
			if (absoluteLocation.HasValue) {
				flowObj.SetMiddlePoint(absoluteLocation.Value);
			}
			this.objects.Add(flowObj);
			if (triggerPostInsert) {
				PostInsertUtils.PostInsert(flowObj);
			}
		}

		/// <summary>
		/// Only appends: it sets no Container and no position and runs no post-insert, so the
		/// caller must keep those consistent.
		/// </summary>
		internal void UnsafeAdd(IMicroflowObject flowObj) {
			this.objects.Add(flowObj);
		}

		public void RemoveMicroflowObject(IMicroflowObject flowObj) {
			UndoManager.Do(this, "delete {0}".I18N(Description.TypeAndName(flowObj)), delegate {
				this.objects.Remove(flowObj);
				// Removing a parameter notifies the Microflow. For any other MicroflowBase the
				// cast yields null and no notification is sent.
				if (flowObj is MicroflowParameter) {
					var microflow = this.GetMicroflow() as Microflow;
					microflow?.OnParameterChanged();
				}
			});
		}

		/// <summary>
		/// Removes every flow involving the object, each from its own container, before removing
		/// the object, all in one undo step. Unlike RemoveMicroflowObject, this sends no parameter
		/// notification.
		/// </summary>
		public void RemoveIncludingFlows(IMicroflowObject flowObj) {
			UndoManager.Do(this, "delete {0}".I18N(Description.TypeAndName(flowObj)), delegate {
				foreach (var flow in flowObj.GetInvolvingFlows()) {
					flow.Container.RemoveFlow(flow);
				}
				this.objects.Remove(flowObj);
			});
		}

		[ModelProperty("Objects", Mergeable = true)]
		IList<IMicroflowObject> ObjectsStorage => this.objects;

		/// <summary>
		/// Flattens depth-first. Example: [A, Loop{B, C}, D] gives A, Loop, B, C, D when
		/// includeContainers is true, and A, B, C, D when it is false.
		/// </summary>
		public List<IMicroflowObject> GetAllMicroflowObjects(bool includeContainers) {
			List<IMicroflowObject> result = new List<IMicroflowObject>();
			this.GetAllMicroflowObjects(result, includeContainers);
			return result;
		}

		private void GetAllMicroflowObjects(IList<IMicroflowObject> result, bool includeContainers) {
			foreach (var microflowObject in this.Objects) {
				if (microflowObject is LoopedActivity loop) {
					if (includeContainers) {
						result.Add(loop);
					}
					loop.MicroflowObjectCollectionStorage.GetAllMicroflowObjects(result, includeContainers);
				} else {
					result.Add(microflowObject);
				}
			}
		}

		/// <summary>
		/// Calls code on each object in order, then recurses into the object's loop body and then
		/// into the microflow it calls. A null stepIntoCallCode means calls are not followed.
		/// </summary>
		internal void ForeachObjectDo([CanBeNull] Action<Microflow> stepIntoCallCode, Action<IMicroflowObject> code, List<MicroflowBase> visitedMicroflows) {
			foreach (var objectToEvaluate in this.objects) {
				code(objectToEvaluate);
				LoopForEachObjectDo(stepIntoCallCode, code, visitedMicroflows, objectToEvaluate);
				MicroflowCallForEachObjectDo(stepIntoCallCode, code, visitedMicroflows, objectToEvaluate);
			}
		}

		private static void LoopForEachObjectDo(Action<Microflow> stepIntoCallCode, Action<IMicroflowObject> code, List<MicroflowBase> visitedMicroflows, IMicroflowObject obj) {
			if (obj is LoopedActivity loopedActivity) {
				loopedActivity.MicroflowObjectCollectionStorage.ForeachObjectDo(stepIntoCallCode, code, visitedMicroflows);
			}
		}

		private static void MicroflowCallForEachObjectDo(Action<Microflow> stepIntoCallCode, Action<IMicroflowObject> code, List<MicroflowBase> visitedMicroflows, IMicroflowObject obj) {
			if ((obj as ActionActivity)
				?.Action.Apply(action => action as MicroflowCallAction) is not { } callAction) {
				return;
			}

			if (stepIntoCallCode is null) {
				return;
			}

			// If the call target does not resolve to a Microflow, nothing further happens for this
			// object.
			var microflow = callAction.MicroflowCall.MicroflowId.Apply(id => id.Resolve(callAction)) as Microflow;

			// Microflows already listed in visitedMicroflows are not walked again; this method
			// only reads that list.
			if (microflow is not null && !visitedMicroflows.Contains(microflow)) {
				microflow.ForeachObjectDo(stepIntoCallCode, code, visitedMicroflows);
			}

			// stepIntoCallCode runs after the called microflow's objects are visited, and it also
			// runs when that microflow was already visited.
			if (microflow is not null) {
				stepIntoCallCode(microflow);
			}
		}

		public void Clear() {
			// Clears the objects in one undo step; flows and each object's Container are left as
			// they were.
			UndoManager.Do(this, "clear objects", () => this.objects.Clear());
		}
	}
}

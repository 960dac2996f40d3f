/*
 * Finds named documents in the open project by ID and edits microflow diagrams: it creates and
 * reconnects flows, inserts objects into flows and loops, moves and resizes objects, and updates
 * orthogonal flow segments. Each edit runs inside one UndoManager.Do call with a localized
 * description, so it is recorded as a single undoable step. Several edits end with
 * ApplyObjectPositions, which copies positions and sizes from ObjectPosition records onto objects
 * matched by ID. Flow creation and reconnection choose between AnnotationFlow and SequenceFlow
 * depending on whether an endpoint is an Annotation. Resizing also reports the previous size to
 * the analytics event manager once its undo step has run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Analytics;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Location = Zenranix.Modeler.Common.Location;

namespace Zenranix.Modeler.Microflows
{
    [Service]
    public class MicroflowService : IMicroflowService
    {
        /// <summary>
        /// Read on every document lookup, and GetDocument throws InvalidOperationException when its
        /// Project is null.
        /// </summary>
        private readonly IProjectManager projectManager;
        /// <summary>
        /// Used only by HandleResizeObject, after the resize step has run.
        /// </summary>
        private readonly IMicroflowAnalyticsEventManager analyticsEventManager;

        public MicroflowService(
            IProjectManager projectManager,
            IMicroflowAnalyticsEventManager analyticsEventManager)
        {
            this.projectManager = projectManager;
            this.analyticsEventManager = analyticsEventManager;
        }

        /// <summary>
        /// Searches every module type and both app store filters. It returns null when no document
        /// has the ID. SingleOrDefault throws if two documents of type T share the ID.
        /// </summary>
        public T? GetDocument<T>(Guid id) where T : class, INamedDocument
        {
            ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.All;
            AppStoreModuleFilter appStore = AppStoreModuleFilter.Both;

            var project = projectManager.Project ?? throw new InvalidOperationException("Project cannot be null");

            var microflow = project
                .GetDocuments<T>(moduleTypeFilter, appStore)
                .SingleOrDefault(d => d.ID == id);

            return microflow;
        }

        /// <summary>
        /// Returns true exactly when GetDocument found a document, which is why NotNullWhen(true)
        /// holds for result.
        /// </summary>
        public bool TryGetDocument<T>(Guid microflowId, [NotNullWhen(true)] out T? result) where T : class, INamedDocument
        {
            result = GetDocument<T>(microflowId);
            return result != null;
        }

        public MicroflowBase? GetMicroflow(Guid microflowId)
        {
            return GetDocument<MicroflowBase>(microflowId);
        }

        public bool TryGetMicroflow(Guid microflowId, [NotNullWhen(true)] out MicroflowBase? microflowBase)
        {
            return TryGetDocument<MicroflowBase>(microflowId, out microflowBase);
        }

        /// <summary>
        /// All steps, from choosing the flow kind to setting the case value, belong to one undo
        /// step named "add flow".
        /// </summary>
        public void CreateFlow(MicroflowBase microflow, IMicroflowObject origin, int originConnectionIndex, Dimensions originBezierVector, IMicroflowObject destination,
            int destinationConnectionIndex, Dimensions destinationBezierVector, bool isErrorHandlingFlow)
        {
            UndoManager.Do(microflow, "add flow", () =>
            {
                Flow flow;
                // A flow that touches an Annotation becomes an AnnotationFlow with the annotation
                // passed as its first endpoint. When the origin is an annotation, the endpoints
                // keep their given order whatever the destination is. When only the destination is
                // one, the endpoints and their connection indices are swapped.
                if (origin is Annotation)
                {
                    if (destination is Annotation)
                    {
                        flow = new AnnotationFlow(microflow, origin, destination, originConnectionIndex,
                            destinationConnectionIndex);
                    }
                    else
                    {
                        flow = new AnnotationFlow(microflow, origin, destination, originConnectionIndex,
                            destinationConnectionIndex);
                    }
                }
                else if (destination is Annotation)
                {
                    flow = new AnnotationFlow(microflow, destination, origin, destinationConnectionIndex,
                        originConnectionIndex);
                }
                else
                {
                    flow = new SequenceFlow(microflow, origin, destination, originConnectionIndex,
                        destinationConnectionIndex);
                }

                microflow.AddFlow(flow);

                // The Bezier vectors, the error-handler flag and the case value apply only to
                // sequence flows, so these arguments are ignored when an AnnotationFlow was
                // created.
                if (flow is SequenceFlow sequenceFlow)
                {
                    // Line positions
                    if (sequenceFlow.Line is BezierCurve bezierCurve)
                    {
                        // The control vectors are written only when the flow's line is a
                        // BezierCurve; for any other line type the given vectors are dropped.
                        bezierCurve.OriginControlVector = originBezierVector;
                        bezierCurve.DestinationControlVector = destinationBezierVector;
                    }

                    if (isErrorHandlingFlow)
                    {
                        sequenceFlow.SetAsErrorHandler();
                    }

                    // Runs after the flow has been added to the microflow and, if requested,
                    // marked as an error handler.
                    sequenceFlow.SetRemainingCaseValueIfUnique();
                }
            });
        }
        
        /// <summary>
        /// The connectionType string is compared exactly with "destination"; any other value,
        /// including a different casing, moves the origin instead.
        /// </summary>
        public void ReconnectFlow(IMicroflowObject targetObject, Flow changedFlow, string connectionType, int connectionIndex)
        {
            var microflow = changedFlow.Container;
            UndoManager.Do(microflow, Localizations.I18n("change {0} {1} to {2} {3}", Description.Type(changedFlow), connectionType, targetObject.ID, connectionIndex), () =>
            {
                if (connectionType == "destination")
                {
                    changedFlow.SetDestination(targetObject, connectionIndex);
                }
                else
                {
                    changedFlow.SetOrigin(targetObject, connectionIndex);
                }

                // Moving an endpoint can leave the flow as the wrong kind, so the flow is
                // replaced: a new flow copies the endpoints and indices, is added, and the old one
                // is removed. For example, a SequenceFlow whose destination is now an Annotation
                // becomes an AnnotationFlow with the annotation first and the indices swapped. An
                // AnnotationFlow that still touches an annotation is kept as it is.
                switch (changedFlow)
                {
                    case SequenceFlow when changedFlow.Destination is Annotation:
                        microflow.AddFlow(new AnnotationFlow(
                                microflow,
                                changedFlow.Destination!,
                                changedFlow.Origin!,
                                changedFlow.DestinationConnectionIndex,
                                changedFlow.OriginConnectionIndex
                            )
                        );
                        microflow.RemoveFlow(changedFlow);
                        break;
                    case SequenceFlow when changedFlow.Origin is Annotation:
                        microflow.AddFlow(new AnnotationFlow(
                                microflow,
                                changedFlow.Origin!,
                                changedFlow.Destination!,
                                changedFlow.OriginConnectionIndex,
                                changedFlow.DestinationConnectionIndex
                            )
                        );
                        microflow.RemoveFlow(changedFlow);
                        break;
                    case AnnotationFlow when changedFlow.Origin is not Annotation && changedFlow.Destination is not Annotation:
                        microflow.AddFlow(new SequenceFlow(
                                microflow,
                                changedFlow.Origin!,
                                changedFlow.Destination!,
                                changedFlow.OriginConnectionIndex,
                                changedFlow.DestinationConnectionIndex
                            )
                        );
                        microflow.RemoveFlow(changedFlow);
                        break;
                }

                // Acts on changedFlow's own line, even in the cases above where changedFlow was
                // just removed and replaced.
                if (changedFlow.Line is OrthogonalPath opath)
                {
                    opath.SegmentPositions.Clear();
                }
            });
        }

        /// <summary>
        /// The undo description names the object's type when SingleOrDefaultSafe yields an object,
        /// and uses the generic "microflow objects" text otherwise.
        /// </summary>
        public void AddExistingObjectsToFlow(SequenceFlow targetFlow, ICollection<IMicroflowObject> microflowObjects,
            ICollection<ObjectPosition> newObjectPositions, int incomingConnectionIndex, int outgoingConnectionIndex, Guid startObjectId, Guid endObjectId)
        {
            var single = microflowObjects.SingleOrDefaultSafe(null);
            var objName = single != null ? Localizations.NotI18n(Description.Type(single)) : "microflow objects";

            UndoManager.Do(targetFlow.Container!, Localizations.I18n("add {0} to {1}", objName, Description.Type(targetFlow)), () =>
            {
                // The objects are added to the collection that holds the flow's origin before
                // positions are applied. ApplyObjectPositions only updates objects it can find in
                // the microflow, so it must come after this step. The objects are then spliced
                // into the flow, the microflow is postprocessed, and finally each object gets
                // PostInsert.
                targetFlow.Origin!.Container!.AddMicroflowObjects(microflowObjects, addErrors: false);
                ApplyObjectPositions(targetFlow.Container!, newObjectPositions);
                targetFlow.InsertObjectsIntoFlow(microflowObjects, incomingConnectionIndex, outgoingConnectionIndex, startObjectId, endObjectId);
                targetFlow.Container!.Postprocess();

                foreach (var obj in microflowObjects)
                {
                    PostInsertUtils.PostInsert(obj);
                }
            });
        }

        public void AddNewObjectToFlow(SequenceFlow targetFlow, Location relativePosition, IMicroflowObject microflowObject, ICollection<ObjectPosition> newObjectPositions, int incomingConnectionIndex, int outgoingConnectionIndex)
        {
            // A new object is inserted like a single existing one, placed at relativePosition and
            // being both the start and the end of the inserted part.
            microflowObject.RelativeMiddlePoint = relativePosition;
            AddExistingObjectsToFlow(targetFlow, new[] { microflowObject }, newObjectPositions, incomingConnectionIndex, outgoingConnectionIndex, microflowObject.ID, microflowObject.ID);
        }

        public void AddNewObjectToLoop(LoopedActivity loop, IMicroflowObject microflowObject, ICollection<ObjectPosition> newObjectPositions, Location relativePosition)
        {
            // The undo step is scoped to the microflow that contains the loop, as returned by
            // GetMicroflow.
            AddNewLoopedActivity(loop.GetMicroflow()!, loop, microflowObject, relativePosition, newObjectPositions);
        }

        public void AddNewObjectAfterExistingObject(MicroflowBase microflow, IMicroflowObject newMicroflowObject, IMicroflowObject originObject, int incomingIndex, Location relativePosition, ICollection<ObjectPosition> newObjectPositions, bool isErrorHandler)
        {
            // Offsets the incoming index by two, wrapped to the range 0 to 3 for non-negative
            // input. For example, 0 gives 2, 1 gives 3, and 3 gives 1.
            var outgoingIndex = (incomingIndex + 2) % 4;
            UndoManager.Do(microflow, Localizations.I18n("insert {0} after {1}", Description.Type(newMicroflowObject), Description.Type(originObject)), () =>
            {
                // The collection used is the one two Container levels above originObject.
                // AddObjectAndFlow adds the new object together with a connecting flow and returns
                // that flow, so it can be marked as an error handler below.
                var flow = originObject.Container!.Container!.ObjectCollection.AddObjectAndFlow(originObject, newMicroflowObject, outgoingIndex, incomingIndex);
                newMicroflowObject.RelativeMiddlePoint = relativePosition;

                // Error handling
                if (isErrorHandler)
                {
                    flow.SetAsErrorHandler();
                }

                ApplyObjectPositions(microflow, newObjectPositions);
            });
        }

        /// <summary>
        /// The microflow argument only scopes the undo step; positions are applied to the microflow
        /// obtained from the loop.
        /// </summary>
        public void AddNewLoopedActivity(MicroflowBase microflow, LoopedActivity loop, IMicroflowObject microflowObject, Location relativePosition, ICollection<ObjectPosition> newObjectPositions)
        {
            UndoManager.Do(microflow, Localizations.I18n("insert {0} into loop {1}", Description.Type(microflowObject), loop.ID), () =>
            {
                loop.ObjectCollection.AddMicroflowObject(microflowObject);
                microflowObject.RelativeMiddlePoint = relativePosition;
                ApplyObjectPositions(loop.GetMicroflow()!, newObjectPositions);
            });
        }

        public void MoveObjects(MicroflowBase microflow, ICollection<MicroflowObjectMoveInfo> movedObjects, ICollection<ConnectedFlowInfo> connectedFlowInfos, ICollection<ObjectPosition> newObjectPositions)
        {
            var single = movedObjects.SingleOrDefaultSafe(null);
            var objName = single != null ? Localizations.NotI18n(Description.Type(single)) : "microflow objects";

            UndoManager.Do(microflow, Localizations.I18n("move {0}", objName), () =>
            {
                foreach (var obj in movedObjects)
                {
                    var microflowObject = obj.MicroflowObject;
                    // A null TargetLoop means the object moves to the microflow's top-level
                    // collection.
                    var targetObjectCollection = obj.TargetLoop?.ObjectCollection ?? microflow.ObjectCollection;
                    microflowObject.RelativeMiddlePoint = obj.Location;
                    // The object is removed from its old container only when it belongs to a
                    // different collection. It is added only if the target does not already hold
                    // its ID. A move inside the same collection therefore just updates the
                    // position.
                    if (targetObjectCollection.ID != microflowObject.Container?.ID)
                    {
                        microflowObject.Container?.RemoveMicroflowObject(microflowObject);
                    }

                    if (!targetObjectCollection.Objects.Any(el => el.ID == microflowObject.ID))
                    {
                        targetObjectCollection.AddMicroflowObject(microflowObject);
                    }
                }

                //Update orthogonal path segment points
                foreach (var flowInfo in connectedFlowInfos)
                {
                    unsafeUpdateOrthogonalFlowSegmentPositions(flowInfo.flow, flowInfo.segmentPositions);
                }
                ApplyObjectPositions(microflow, newObjectPositions);
            });
        }

        /// <summary>
        /// Public undoable wrapper around the private helper for a standalone segment edit; if the
        /// flow's line is not orthogonal, the step records no change.
        /// </summary>
        public void UpdateOrthogonalFlowSegmentPositions(MicroflowBase microflow, Flow flow, List<int> segmentPositions)
        {
            UndoManager.Do(microflow, "change orthogonal flow segment", () =>
            {
                unsafeUpdateOrthogonalFlowSegmentPositions(flow, segmentPositions);
            });
        }

        public void HandleResizeObject(MicroflowBase microflow, IMicroflowObject resizedObject, Common.Location newRelativeMiddlePoint, Dimensions newSize,
            ICollection<ObjectPosition> affectedObjects)
        {
            // Captured before the undo step because the step overwrites Size; the analytics call
            // needs the old value.
            var cachedOldSize = resizedObject.Size;
            // Unlike the other edits, the undo step here is scoped to the object collection rather
            // than the microflow.
            UndoManager.Do(microflow.ObjectCollection, Localizations.I18n("resize {0}", Description.Type(resizedObject)), () =>
            {
                resizedObject.RelativeMiddlePoint = newRelativeMiddlePoint;
                resizedObject.Size = newSize;
                // The true argument includes error handlers, as in ApplyObjectPositions. Affected
                // entries whose ID matches no object are skipped.
                var allObjects = microflow.GetAllMicroflowObjects(true);
                affectedObjects.ForEach(o =>
                {
                    var affectedObject = allObjects.Find(obj => obj.ID == o.ID);
                    if (affectedObject != null)
                    {
                        affectedObject.RelativeMiddlePoint = o.RelativeMiddlePoint;
                        affectedObject.Size = o.Size;
                    }
                });
            });
            analyticsEventManager.RegisterMicroflowObjectResized(resizedObject, cachedOldSize);
        }

        /// <summary>
        /// Opens no undo step of its own; in this class it is called only inside an existing
        /// UndoManager.Do. The object list is built once. Entries with unknown IDs are ignored, and
        /// if two entries share an ID the later one wins.
        /// </summary>
        public void ApplyObjectPositions(MicroflowBase microflow, IEnumerable<ObjectPosition> newObjectPositions)
        {
            var microflowObjects = microflow.GetAllMicroflowObjects(includeErrorHandlers: true).ToList();

            foreach (var movedObject in newObjectPositions)
            {
                var microflowObject = microflowObjects.FirstOrDefault(o => o.ID == movedObject.ID);
                if (microflowObject != null)
                {
                    microflowObject.RelativeMiddlePoint = movedObject.RelativeMiddlePoint;
                    microflowObject.Size = movedObject.Size;
                }
            }
        }

        private void unsafeUpdateOrthogonalFlowSegmentPositions(Flow flow, IList<int> segmentPositions)
        {
            // Leaves the flow unchanged unless its line is an OrthogonalPath. It records no undo
            // step itself, so callers wrap it in one.
            if (flow.Line is not OrthogonalPath opath) return;
            opath.ReplaceSegmentPositions(segmentPositions);
        }
    }
}

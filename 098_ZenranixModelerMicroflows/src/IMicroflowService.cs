/*
 * Looks up documents and microflows by Guid and edits a microflow's layout. The edits cover
 * creating and reconnecting flows; inserting new or existing objects into a flow, into a loop or
 * after an object; moving and resizing objects; and applying object positions. Lookups come in two
 * forms: Get methods return the value, and Try methods return a bool with a null-annotated out
 * value. Several editing methods take an ICollection of ObjectPosition alongside the edit, and
 * ApplyObjectPositions takes a sequence of positions for a microflow.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Loops;

namespace Zenranix.Modeler.Microflows {
    public interface IMicroflowService {
        /// <summary>
        /// The constraint limits T to reference types implementing INamedDocument, and the result
        /// is nullable.
        /// </summary>
        T? GetDocument<T>(Guid id) where T : class, INamedDocument;
        /// <summary>
        /// NotNullWhen(true) tells the compiler that result is non-null whenever the method returns
        /// true.
        /// </summary>
        bool TryGetDocument<T>(Guid id, [NotNullWhen(true)] out T? result) where T : class, INamedDocument;
        MicroflowBase GetMicroflow(Guid microflowId);
        bool TryGetMicroflow(Guid microflowId, [NotNullWhen(true)] out MicroflowBase? microflowBase);
        /// <summary>
        /// Each end of the new flow gets an object, a connection index and a Bezier vector;
        /// isErrorHandlingFlow selects the error handling kind of flow.
        /// </summary>
        void CreateFlow(MicroflowBase microflow, IMicroflowObject origin, int originConnectionIndex, Dimensions originBezierVector, IMicroflowObject destination, int destinationConnectionIndex, Dimensions destinationBezierVector, bool isErrorHandlingFlow);
        void ReconnectFlow(IMicroflowObject targetObject, Flow changedFlow, string connectionType, int connectionIndex);
        void AddNewObjectToFlow(SequenceFlow targetFlow, Location relativePosition, IMicroflowObject microflowObject, ICollection<ObjectPosition> newObjectPositions, int incomingConnectionIndex, int outgoingConnectionIndex);
        void AddExistingObjectsToFlow(SequenceFlow targetFlow, ICollection<IMicroflowObject> microflowObjects, ICollection<ObjectPosition> newObjectPositions, int originConnectionIndex, int destinationConnectionIndex, Guid startObjectId, Guid endObjectId);
        void AddNewObjectToLoop(LoopedActivity loop, IMicroflowObject microflowObject, ICollection<ObjectPosition> newObjectPositions, Location relativePosition);
        void AddNewObjectAfterExistingObject(MicroflowBase microflow, IMicroflowObject newMicroflowObject, IMicroflowObject originObject, int incomingIndex, Location relativePosition, ICollection<ObjectPosition> newObjectPositions, bool isErrorHandler);
        void MoveObjects(MicroflowBase microflow, ICollection<MicroflowObjectMoveInfo> movedObjects, ICollection<ConnectedFlowInfo> connectedFlowInfos, ICollection<ObjectPosition> newObjectPositions);
        void HandleResizeObject(MicroflowBase microflow, IMicroflowObject resizedObject, Location newRelativeMiddlePoint, Dimensions newSize, ICollection<ObjectPosition> affectedObjects);
        void UpdateOrthogonalFlowSegmentPositions(MicroflowBase microflow, Flow flow, List<int> segmentPositions);
        void ApplyObjectPositions(MicroflowBase microflow, IEnumerable<ObjectPosition> newObjectPositions);
    }
}

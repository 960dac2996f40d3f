/*
 * Records microflow edits for analytics, with one Register method for each kind of change,
 * mirroring the Get methods of IMicroflowAnalyticsEventCreator.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.Microflows.Analytics;

public interface IMicroflowAnalyticsEventManager {
    void RegisterMicroflowObjectDeleted(Guid deletedObjectId, IDocument containingDocument);
    /// <summary>
    /// Overload that has no parameterized flag.
    /// </summary>
    void RegisterMicroflowObjectCreated(IMicroflowObject microflowObject, ActivitySource activitySource);
    void RegisterMicroflowObjectCreated(IMicroflowObject microflowObject, ActivitySource activitySource, bool parameterized);
    /// <summary>
    /// Here oldAction may be null, while the creator's matching method takes a non-null
    /// MicroflowAction.
    /// </summary>
    void RegisterMicroflowActionActivityChanged(ActionActivity actionActivity, MicroflowAction? oldAction);
    void RegisterMicroflowObjectsMoved(IEnumerable<IMicroflowObject> microflowObjects);
    void RegisterMicroflowObjectResized(IMicroflowObject resizedObject, Dimensions previousSize);
}

/*
 * Builds analytics events for microflow edits: creation, deletion, replacement of an activity's
 * action, moves and resizes. Every method returns a nullable event, so callers must handle null.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.Microflows.Analytics;

public interface IMicroflowAnalyticsEventCreator {
    IAnalyticsEvent? GetCreateAnalyticsEvent(IMicroflowObject microflowObject, ActivitySource activitySource, bool parameterized);
    /// <summary>
    /// Takes the deleted object's Guid and its containing document rather than the object itself.
    /// </summary>
    IAnalyticsEvent? GetDeleteAnalyticsEvent(Guid deletedObjectId, IDocument containingDocument);
    IAnalyticsEvent? GetActionActivityChangeAnalyticsEvent(ActionActivity actionActivity, MicroflowAction oldAction);
    IAnalyticsEvent? GetObjectsMovedAnalyticsEvent(IEnumerable<IMicroflowObject> microflowObjects);
    /// <summary>
    /// Receives the size from before the resize alongside the resized object.
    /// </summary>
    IAnalyticsEvent? GetObjectResizedAnalyticsEvent(IMicroflowObject microflowObject, Dimensions previousSize);
}

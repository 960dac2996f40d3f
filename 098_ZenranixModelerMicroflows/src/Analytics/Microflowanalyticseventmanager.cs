/*
 * Turns microflow editing notifications into analytics events. Each method passes SendEvent a
 * delegate that calls IMicroflowAnalyticsEventCreator, so no event is built until SendEvent
 * invokes that delegate. The delegates capture the arguments themselves. If a delegate runs later,
 * the creator reads those objects as they are at that moment, for example a resized object's
 * current Size.
 */
using System;
using System.Collections.Generic;

using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Analytics
{
    [Service]
    public class MicroflowAnalyticsEventManager : IMicroflowAnalyticsEventManager
    {
        /// <summary>
        /// Receives the event-producing delegates and decides when they are invoked.
        /// </summary>
        private readonly IAnalyticsEventManager analyticsEventManager;
        /// <summary>
        /// Builds the event objects inside those delegates.
        /// </summary>
        private readonly IMicroflowAnalyticsEventCreator microflowAnalyticsEventCreator;

        public MicroflowAnalyticsEventManager(IAnalyticsEventManager analyticsEventManager, IMicroflowAnalyticsEventCreator microflowAnalyticsEventCreator)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.microflowAnalyticsEventCreator = microflowAnalyticsEventCreator;
        }

        public void RegisterMicroflowObjectDeleted(Guid deletedObjectId, IDocument containingDocument)
        {
            analyticsEventManager.SendEvent(() => microflowAnalyticsEventCreator.GetDeleteAnalyticsEvent(deletedObjectId, containingDocument));
        }

        public void RegisterMicroflowObjectCreated(IMicroflowObject microflowObject, ActivitySource activitySource)
        {
            // Creations registered through this overload are reported as not parameterized.
            RegisterMicroflowObjectCreated(microflowObject, activitySource, false);
        }

        public void RegisterMicroflowObjectCreated(IMicroflowObject microflowObject, ActivitySource activitySource, bool isParameterized)
        {
            analyticsEventManager.SendEvent(() => microflowAnalyticsEventCreator.GetCreateAnalyticsEvent(microflowObject, activitySource, isParameterized));
        }

        public void RegisterMicroflowActionActivityChanged(ActionActivity actionActivity, MicroflowAction oldAction)
        {
            // A null oldAction is allowed, and the event then reports "untyped" as its source.
            analyticsEventManager.SendEvent(() => microflowAnalyticsEventCreator.GetActionActivityChangeAnalyticsEvent(actionActivity, oldAction));
        }

        public void RegisterMicroflowObjectsMoved(IEnumerable<IMicroflowObject> microflowObjects)
        {
            // The sequence is captured as given and is enumerated only when the creator calls
            // ToList. A lazy query therefore reflects the state at that moment. An empty sequence
            // makes the creator return null.
            analyticsEventManager.SendEvent(() => microflowAnalyticsEventCreator.GetObjectsMovedAnalyticsEvent(microflowObjects));
        }

        public void RegisterMicroflowObjectResized(IMicroflowObject microflowObject, Dimensions previousSize)
        {
            // previousSize is compared with the object's size when the delegate runs, and only
            // "shrink" or "grow" is sent.
            analyticsEventManager.SendEvent(() => microflowAnalyticsEventCreator.GetObjectResizedAnalyticsEvent(microflowObject, previousSize));
        }
    }
}

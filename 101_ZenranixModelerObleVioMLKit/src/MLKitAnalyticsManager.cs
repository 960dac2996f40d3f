/*
 * Records the outcome of an ML model import as an analytics event. The caller fills in an
 * MLKitModelFileImportedEvent, and one of these methods then stamps the duration onto that same
 * object before sending it. On failure they also stamp an error message and an optional exception.
 * The event reports Failure whenever ErrorMessage is non-empty, so the failure paths make sure a
 * message is set.
 */
using System;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit;

[Service]
public class MLKitAnalyticsManager : IMLKitAnalyticsManager
{
    private readonly IAnalyticsEventManager analyticsEventManager;

    public MLKitAnalyticsManager(IAnalyticsEventManager analyticsEventManager)
    {
        this.analyticsEventManager = analyticsEventManager;
    }

    public void LogModelFileImportSucceededEvent(MLKitModelFileImportedEvent importEvent, long importDurationInMilliseconds)
    {
        importEvent.ImportDurationInMilliseconds = importDurationInMilliseconds;
        analyticsEventManager.SendEvent(() => importEvent);
    }

    public void LogModelFileImportFailedEvent(MLKitModelFileImportedEvent importEvent, long importDurationInMilliseconds)
    {
        // Without a message, a failed import would be reported as Success, because IsSuccessful
        // checks only ErrorMessage. A message the caller has already set is kept.
        if (string.IsNullOrEmpty(importEvent.ErrorMessage))
        {
            importEvent.ErrorMessage = "Import failed";
        }
        importEvent.ImportDurationInMilliseconds = importDurationInMilliseconds;
        analyticsEventManager.SendEvent(() => importEvent);
    }

    public void LogModelFileImportFailedEvent(MLKitModelFileImportedEvent importEvent, long importDurationInMilliseconds, Exception exceptionDuringImport)
    {
        if (string.IsNullOrEmpty(importEvent.ErrorMessage))
        {
            importEvent.ErrorMessage = "Import failed with exception";
        }
        importEvent.ImportDurationInMilliseconds = importDurationInMilliseconds;
        importEvent.ExceptionDuringImport = exceptionDuringImport;
        analyticsEventManager.SendEvent(() => importEvent);
    }
}

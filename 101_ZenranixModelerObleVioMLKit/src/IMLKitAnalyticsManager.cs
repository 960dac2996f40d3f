/*
 * Declares logging for ML model file imports: a success event, a failure event, and a failure
 * overload that also takes the exception raised during the import.
 */
using System;

namespace Zenranix.Modeler.ObleVio.MLKit
{
    public interface IMLKitAnalyticsManager
    {
        void LogModelFileImportSucceededEvent(MLKitModelFileImportedEvent importEvent, long importDurationInMilliseconds);
        void LogModelFileImportFailedEvent(MLKitModelFileImportedEvent importEvent, long importDurationInMilliseconds);
        void LogModelFileImportFailedEvent(MLKitModelFileImportedEvent importEvent, long importDurationInMilliseconds, Exception exceptionDuringImport);
    }
}

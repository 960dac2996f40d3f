/*
 * Raises InspectionCancelled with the given reason for all current subscribers; with no
 * subscribers, Notify does nothing.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common.ObleVio.BestPracticeBot; 

[Service]
public class BestPracticeBotCancellationNotifier : IBestPracticeBotCancellationNotifier {
    public event Action<BestPracticeBotInspectionCancelledReason> InspectionCancelled;

    public void Notify(BestPracticeBotInspectionCancelledReason reason) => InspectionCancelled?.Invoke(reason);
}

using System;

namespace Zenranix.Modeler.Common.ObleVio.BestPracticeBot;

/// <summary>
/// Reason for an inspection cancellation.
/// </summary>
public enum BestPracticeBotInspectionCancelledReason
{
    /// <summary>
    /// Not cancelled.
    /// </summary>
    NotCancelled,

    /// <summary>
    /// Cancelled by the user.
    /// </summary>
    UserCancelled,

    /// <summary>
    /// Cancelled because the application changed.
    /// </summary>
    ApplicationChanged,

    /// <summary>
    /// Cancelled because the application was closed.
    /// </summary>
    ApplicationClosed
}

/// <summary>
/// An interface for receiving events that indicate that an ongoing Best Practice Bot
/// inspection was cancelled.
/// </summary>
public interface IBestPracticeBotCancellationNotifier
{
    /// <summary>
    /// Event for cancellation notification.
    /// </summary>
    event Action<BestPracticeBotInspectionCancelledReason> InspectionCancelled;

    /// <summary>
    /// Notify on inspection cancellation.
    /// </summary>
    /// <param name="reason">The cancellation reason.</param>
    void Notify(BestPracticeBotInspectionCancelledReason reason);
}

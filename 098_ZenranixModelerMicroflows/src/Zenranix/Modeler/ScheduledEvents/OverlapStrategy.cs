/*
 * Two overlap strategies, SkipNext and DelayNext; SkipNext is 0 and so is the default.
 */
namespace Zenranix.Modeler.ScheduledEvents {
    public enum OverlapStrategy {
        SkipNext,
        DelayNext
    }
}

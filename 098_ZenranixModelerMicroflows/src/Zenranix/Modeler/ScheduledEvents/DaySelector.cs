/*
 * Ordinal choices First through Fourth, plus Last, implicitly numbered 0 to 4.
 */
namespace Zenranix.Modeler.ScheduledEvents {
    public enum DaySelector {
        First,
        Second,
        Third,
        Fourth,
        Last
    }
}

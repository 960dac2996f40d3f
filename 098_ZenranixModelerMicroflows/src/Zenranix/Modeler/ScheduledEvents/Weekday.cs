/*
 * Days from Sunday=0 to Saturday=6, the same numbering as System.DayOfWeek.
 */
namespace Zenranix.Modeler.ScheduledEvents {
    public enum Weekday {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }
}

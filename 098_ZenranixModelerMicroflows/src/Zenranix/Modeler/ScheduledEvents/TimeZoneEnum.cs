/*
 * Time zone choice, UTC or Server; UTC is 0 and so is the default.
 */
namespace Zenranix.Modeler.ScheduledEvents {
    public enum TimeZoneEnum {
        UTC,
        Server
    }
}

/*
 * Abstract base for yearly schedules. It holds the month, hour of day and minute of hour, each in
 * an undo-aware holder the constructor creates with its default. Subclasses add how the day within
 * the month is picked: YearDateSchedule by day number, YearWeekdaySchedule by day selector and
 * weekday. The properties read and write straight through the holders with no range checks.
 */
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.ScheduledEvents;

[Zenranix.Modeler.Storage.ModelClass("ScheduledEvents", "YearSchedule", SdkName = "ScheduledEvents$YearSchedule")]
public abstract class YearSchedule : Schedule
{
    /// <summary>
    /// Month defaults to 1 and the time to 0:00. The setters store any int, so a month of 0 or 13
    /// is not rejected here.
    /// </summary>
    public const int DEFAULT_MONTH = 1;
    public const int DEFAULT_HOUR_OF_DAY = 0;
    public const int DEFAULT_MINUTE_OF_HOUR = 0;

    private readonly Zenranix.Modeler.Utility.UndoAware<int> _month ;
    private readonly Zenranix.Modeler.Utility.UndoAware<int> _hourOfDay ;
    private readonly Zenranix.Modeler.Utility.UndoAware<int> _minuteOfHour ;
    
    /// <summary>
    /// The base constructor runs before the subclass body, so these holders exist before a subclass
    /// creates its own fields.
    /// </summary>
    protected YearSchedule (ScheduledEvent container) : base(container)
    {
        _month = new Zenranix.Modeler.Utility.UndoAware<int>(this, DEFAULT_MONTH, false);
        _hourOfDay = new Zenranix.Modeler.Utility.UndoAware<int>(this, DEFAULT_HOUR_OF_DAY, false);
        _minuteOfHour = new Zenranix.Modeler.Utility.UndoAware<int>(this, DEFAULT_MINUTE_OF_HOUR, false);
    }
    
    [Zenranix.Modeler.Storage.ModelProperty("Month", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "month")]
    public int Month
    {
        get
        {
            return _month.Value;
        }
        set
        {
            _month.Value = value;
        }
    }

    [Zenranix.Modeler.Storage.ModelProperty("HourOfDay", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "hourOfDay")]
    public int HourOfDay
    {
        get
        {
            return _hourOfDay.Value;
        }
        set
        {
            _hourOfDay.Value = value;
        }
    }

    [Zenranix.Modeler.Storage.ModelProperty("MinuteOfHour", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "minuteOfHour")]
    public int MinuteOfHour
    {
        get
        {
            return _minuteOfHour.Value;
        }
        set
        {
            _minuteOfHour.Value = value;
        }
    }
}

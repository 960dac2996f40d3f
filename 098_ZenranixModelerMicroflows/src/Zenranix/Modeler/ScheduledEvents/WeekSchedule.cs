/*
 * Weekly schedule with one flag per weekday plus an hour and minute of the day. Each value is kept
 * in an undo-aware holder created in the constructor with its default. GetList and SetFromList
 * convert between the seven flags and a list of Weekday values. Through them a caller can read or
 * replace the whole day selection at once instead of one flag at a time. The time fields are
 * stored as plain ints and are not checked for range here.
 */
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.ScheduledEvents;

[Zenranix.Modeler.Storage.ModelClass("ScheduledEvents", "WeekSchedule", SdkName = "ScheduledEvents$WeekSchedule")]
public sealed class WeekSchedule : Schedule
{
    /// <summary>
    /// All seven days default to unselected and the time to 0 and 0. A new schedule therefore
    /// selects no day and names 00:00 until it is edited.
    /// </summary>
    public const bool DEFAULT_SUNDAY = false;
    public const bool DEFAULT_MONDAY = false;
    public const bool DEFAULT_TUESDAY = false;
    public const bool DEFAULT_WEDNESDAY = false;
    public const bool DEFAULT_THURSDAY = false;
    public const bool DEFAULT_FRIDAY = false;
    public const bool DEFAULT_SATURDAY = false;
    public const int DEFAULT_HOUR_OF_DAY = 0;
    public const int DEFAULT_MINUTE_OF_HOUR = 0;

    private readonly Zenranix.Modeler.Utility.UndoAware<bool> _sunday ;
    private readonly Zenranix.Modeler.Utility.UndoAware<bool> _monday ;
    private readonly Zenranix.Modeler.Utility.UndoAware<bool> _tuesday ;
    private readonly Zenranix.Modeler.Utility.UndoAware<bool> _wednesday ;
    private readonly Zenranix.Modeler.Utility.UndoAware<bool> _thursday ;
    private readonly Zenranix.Modeler.Utility.UndoAware<bool> _friday ;
    private readonly Zenranix.Modeler.Utility.UndoAware<bool> _saturday ;
    private readonly Zenranix.Modeler.Utility.UndoAware<int> _hourOfDay ;
    private readonly Zenranix.Modeler.Utility.UndoAware<int> _minuteOfHour ;
    
    /// <summary>
    /// The list is built in fixed Sunday-to-Saturday order, whatever order the flags were set in.
    /// For example, Friday and Monday set gives [Monday, Friday]. With no flag set, the result is
    /// an empty list, not null. Each call returns a new list, so changing it does not touch the
    /// flags; write it back with SetFromList.
    /// </summary>
    public System.Collections.Generic.List<Weekday> GetList ()
    {
        var weekdays = new System.Collections.Generic.List<Weekday>();
        if (Sunday)
            weekdays.Add(Weekday.Sunday);
        if (Monday)
            weekdays.Add(Weekday.Monday);
        if (Tuesday)
            weekdays.Add(Weekday.Tuesday);
        if (Wednesday)
            weekdays.Add(Weekday.Wednesday);
        if (Thursday)
            weekdays.Add(Weekday.Thursday);
        if (Friday)
            weekdays.Add(Weekday.Friday);
        if (Saturday)
            weekdays.Add(Weekday.Saturday);
        return weekdays;
    }
    /// <summary>
    /// Every flag is overwritten from list membership, so days absent from the list become false.
    /// Duplicates and order in the list make no difference. For example, [Friday, Monday, Friday]
    /// sets exactly Monday and Friday. Passing an empty list clears all days. A null list fails on
    /// the first Contains call. GetList followed by SetFromList leaves the flags as they were.
    /// </summary>
    public void SetFromList (System.Collections.Generic.List<Weekday> weekdays)
    {
        // Each line assigns through a property setter, so each flag is written through its own
        // holder, one after another.
        Sunday = weekdays.Contains(Weekday.Sunday);
        Monday = weekdays.Contains(Weekday.Monday);
        Tuesday = weekdays.Contains(Weekday.Tuesday);
        Wednesday = weekdays.Contains(Weekday.Wednesday);
        Thursday = weekdays.Contains(Weekday.Thursday);
        Friday = weekdays.Contains(Weekday.Friday);
        Saturday = weekdays.Contains(Weekday.Saturday);
    }
    
    /// <summary>
    /// Holders must be created here before any property is read, because every getter and setter
    /// dereferences its holder.
    /// </summary>
    public WeekSchedule (ScheduledEvent container) : base(container)
    {
        _sunday = new Zenranix.Modeler.Utility.UndoAware<bool>(this, DEFAULT_SUNDAY, false);
        _monday = new Zenranix.Modeler.Utility.UndoAware<bool>(this, DEFAULT_MONDAY, false);
        _tuesday = new Zenranix.Modeler.Utility.UndoAware<bool>(this, DEFAULT_TUESDAY, false);
        _wednesday = new Zenranix.Modeler.Utility.UndoAware<bool>(this, DEFAULT_WEDNESDAY, false);
        _thursday = new Zenranix.Modeler.Utility.UndoAware<bool>(this, DEFAULT_THURSDAY, false);
        _friday = new Zenranix.Modeler.Utility.UndoAware<bool>(this, DEFAULT_FRIDAY, false);
        _saturday = new Zenranix.Modeler.Utility.UndoAware<bool>(this, DEFAULT_SATURDAY, false);
        // Hour and minute default to 0. Nothing here limits them to a valid time of day, so 25 or
        // -1 would be stored as given.
        _hourOfDay = new Zenranix.Modeler.Utility.UndoAware<int>(this, DEFAULT_HOUR_OF_DAY, false);
        _minuteOfHour = new Zenranix.Modeler.Utility.UndoAware<int>(this, DEFAULT_MINUTE_OF_HOUR, false);
    }
    
    [Zenranix.Modeler.Storage.ModelProperty("Sunday", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "sunday")]
    public bool Sunday
    {
        get
        {
            return _sunday.Value;
        }
        set
        {
            _sunday.Value = value;
        }
    }

    [Zenranix.Modeler.Storage.ModelProperty("Monday", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "monday")]
    public bool Monday
    {
        get
        {
            return _monday.Value;
        }
        set
        {
            _monday.Value = value;
        }
    }

    [Zenranix.Modeler.Storage.ModelProperty("Tuesday", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "tuesday")]
    public bool Tuesday
    {
        get
        {
            return _tuesday.Value;
        }
        set
        {
            _tuesday.Value = value;
        }
    }

    [Zenranix.Modeler.Storage.ModelProperty("Wednesday", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "wednesday")]
    public bool Wednesday
    {
        get
        {
            return _wednesday.Value;
        }
        set
        {
            _wednesday.Value = value;
        }
    }

    [Zenranix.Modeler.Storage.ModelProperty("Thursday", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "thursday")]
    public bool Thursday
    {
        get
        {
            return _thursday.Value;
        }
        set
        {
            _thursday.Value = value;
        }
    }

    [Zenranix.Modeler.Storage.ModelProperty("Friday", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "friday")]
    public bool Friday
    {
        get
        {
            return _friday.Value;
        }
        set
        {
            _friday.Value = value;
        }
    }

    [Zenranix.Modeler.Storage.ModelProperty("Saturday", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "saturday")]
    public bool Saturday
    {
        get
        {
            return _saturday.Value;
        }
        set
        {
            _saturday.Value = value;
        }
    }

    /// <summary>
    /// The setter stores the value unchanged; any range check on the hour has to happen in callers
    /// or elsewhere.
    /// </summary>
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

    /// <summary>
    /// Like HourOfDay, this property accepts any int; with the defaults the time is 0 hours and 0
    /// minutes.
    /// </summary>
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

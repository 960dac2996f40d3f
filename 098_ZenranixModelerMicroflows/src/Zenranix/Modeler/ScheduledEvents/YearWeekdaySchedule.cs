/*
 * Yearly schedule that picks a day by combining a day selector with a weekday, on top of the month
 * and time from YearSchedule. Both values are kept in undo-aware holders created in the
 * constructor.
 */
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.ScheduledEvents;

[Zenranix.Modeler.Storage.ModelClass("ScheduledEvents", "YearWeekdaySchedule", SdkName = "ScheduledEvents$YearWeekdaySchedule")]
public sealed class YearWeekdaySchedule : YearSchedule
{
    /// <summary>
    /// Together with the base defaults, a new schedule reads as the First Sunday of month 1 at
    /// 00:00.
    /// </summary>
    public const DaySelector DEFAULT_DAY_SELECTOR = Zenranix.Modeler.ScheduledEvents.DaySelector.First;
    public const Weekday DEFAULT_WEEKDAY = Zenranix.Modeler.ScheduledEvents.Weekday.Sunday;

    private readonly Zenranix.Modeler.Utility.UndoAware<DaySelector> _daySelector ;
    private readonly Zenranix.Modeler.Utility.UndoAware<Weekday> _weekday ;
    
    public YearWeekdaySchedule (ScheduledEvent container) : base(container)
    {
        // These holders are created after the base constructor has set up month, hour and minute,
        // so every property is backed before use.
        _daySelector = new Zenranix.Modeler.Utility.UndoAware<DaySelector>(this, DEFAULT_DAY_SELECTOR, false);
        _weekday = new Zenranix.Modeler.Utility.UndoAware<Weekday>(this, DEFAULT_WEEKDAY, false);
    }
    
    [Zenranix.Modeler.Storage.ModelProperty("DaySelector", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "daySelector")]
    public DaySelector DaySelector
    {
        get
        {
            return _daySelector.Value;
        }
        set
        {
            _daySelector.Value = value;
        }
    }

    [Zenranix.Modeler.Storage.ModelProperty("Weekday", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "weekday")]
    public Weekday Weekday
    {
        get
        {
            return _weekday.Value;
        }
        set
        {
            _weekday.Value = value;
        }
    }
}

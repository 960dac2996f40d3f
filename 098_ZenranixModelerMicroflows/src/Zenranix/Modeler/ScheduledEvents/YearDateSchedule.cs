/*
 * Yearly schedule that picks a fixed day of the month. The month, hour and minute come from
 * YearSchedule. The day is held in its own undo-aware int, which defaults to 1.
 */
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.ScheduledEvents;

[Zenranix.Modeler.Storage.ModelClass("ScheduledEvents", "YearDateSchedule", SdkName = "ScheduledEvents$YearDateSchedule")]
public sealed class YearDateSchedule : YearSchedule
{
    /// <summary>
    /// With the base defaults, a new schedule names day 1 of month 1 at 00:00. Nothing here checks
    /// the day against the month's length.
    /// </summary>
    public const int DEFAULT_DAY_OF_MONTH = 1;

    private readonly Zenranix.Modeler.Utility.UndoAware<int> _dayOfMonth ;
    
    public YearDateSchedule (ScheduledEvent container) : base(container)
    {
        _dayOfMonth = new Zenranix.Modeler.Utility.UndoAware<int>(this, DEFAULT_DAY_OF_MONTH, false);
    }
    
    [Zenranix.Modeler.Storage.ModelProperty("DayOfMonth", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "dayOfMonth")]
    public int DayOfMonth
    {
        get
        {
            return _dayOfMonth.Value;
        }
        set
        {
            _dayOfMonth.Value = value;
        }
    }
}

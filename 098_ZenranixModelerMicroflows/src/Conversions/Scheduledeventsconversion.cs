/*
 * One-time conversion of the project's scheduled events in source modules. Every event gets the
 * DelayNext overlap strategy. Then the code tries to turn its legacy interval settings (unit,
 * count, start time) into a Schedule object, and FixIDs runs in every case. When the legacy
 * settings cannot be expressed, the existing Schedule is kept.
 */
using System;
using System.Collections.Generic;

using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ScheduledEvents;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Conversions;

public class ScheduledEventsConversion : OneTimeConversionBase
{
    public override string Name => "ScheduledEventsConversion";

    public override void Convert(IProject project)
    {
        var scheduledEvents = project.GetDocuments<ScheduledEvent>(ModuleTypeFilter.Source);

        foreach (var scheduledEvent in scheduledEvents)
        {
            TryConvert(scheduledEvent);
        }
    }

    public void TryConvert(ScheduledEvent scheduledEvent)
    {
        // The overlap strategy is set for every event, even one whose schedule is not converted.
        scheduledEvent.OnOverlap = OverlapStrategy.DelayNext;

        var newSchedule = TryConvertLegacy(scheduledEvent);

        if (newSchedule != null)
        {
            scheduledEvent.Schedule = newSchedule;
        }

        // Runs whether or not a new schedule was assigned.
        FixIDs(scheduledEvent);
    }

    private Schedule? TryConvertLegacy(ScheduledEvent scheduledEvent)
    {
        var intervalType = scheduledEvent.IntervalType;
        var interval = scheduledEvent.Interval;
        var dateTime = scheduledEvent.StartDateTime;

        // A zero interval is not converted. This check also keeps the modulo tests below from
        // dividing by zero.
        if (scheduledEvent.Interval == 0)
        {
            return null;
        }

        // A start time later than the local current time is not converted.
        if (dateTime > DateTime.Now)
        {
            return null;
        }

        // Whole minutes or hours are normalized upward first. 7200 seconds becomes 120 minutes and
        // then 2 hours. 90 seconds stays in seconds and is not converted.
        if (intervalType == IntervalType.Second && interval % 60 == 0)
        {
            intervalType = IntervalType.Minute;
            interval /= 60;
        }

        if (intervalType == IntervalType.Minute && interval % 60 == 0)
        {
            intervalType = IntervalType.Hour;
            interval /= 60;
        }

        switch (intervalType)
        {
            case IntervalType.Second:
                return null;
            case IntervalType.Month:
            case IntervalType.Year:
                return null;
            case IntervalType.Minute:
                // Minute intervals must divide 60 evenly and be below 60. For example, 15 passes
                // and 7 is rejected.
                if (60 % interval != 0 || interval >= 60)
                {
                    return null;
                }
                return new MinuteSchedule(scheduledEvent)
                {
                    Multiplier = interval
                };
            case IntervalType.Hour:
                // Hour intervals must divide 24 evenly and be below 24, so 1, 2, 3, 4, 6, 8 and 12
                // pass.
                if (24 % interval != 0 || interval >= 24)
                {
                    return null;
                }
                // The offset keeps the start time's phase within the cycle. A start at 13:20 with
                // interval 3 gives (13 % 3) × 60 + 20 = 80 minutes.
                return new HourSchedule(scheduledEvent)
                {
                    Multiplier = interval,
                    MinuteOffset = (dateTime.Hour % interval) * 60 + dateTime.Minute
                };
            case IntervalType.Day:
                // Only daily events convert, and they fire at the start time's hour and minute.
                if (interval != 1)
                {
                    return null;
                }
                return new DaySchedule(scheduledEvent)
                {
                    HourOfDay = dateTime.Hour,
                    MinuteOfHour = dateTime.Minute
                };
            case IntervalType.Week:
                // Only weekly events convert. They run on the start date's weekday at its hour and
                // minute.
                if (interval != 1)
                {
                    return null;
                }
                var newSchedule = new WeekSchedule(scheduledEvent)
                {
                    HourOfDay = dateTime.Hour,
                    MinuteOfHour = dateTime.Minute
                };
                newSchedule.SetFromList(new List<Weekday> { Weekdays.FromDayOfWeek(dateTime.DayOfWeek) });
                return newSchedule;
            default:
                return null;
        }
    }
}

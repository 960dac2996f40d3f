using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.ModelSDK;
using Zenranix.ModelSDK.GeneratedImplementation;

namespace Zenranix.Modeler.ScheduledEvents
{
	/// <summary>
	/// A scheduled event starts out disabled, on UTC, with a zero interval and with no schedule and
	/// no microflow. Because of this, a new event gets the CE0077 and CE0190 errors from Check
	/// until a schedule and a microflow are set.
	/// </summary>
	[ModelClass("ScheduledEvents", "ScheduledEvent", SdkName = "ScheduledEvents$ScheduledEvent")]
	public sealed class ScheduledEvent : NamedDocument, IScheduledEvent
	{
		/// <summary>
		/// DEFAULT_TIME_ZONE
		/// </summary>
		public const TimeZoneEnum DEFAULT_TIME_ZONE = TimeZoneEnum.UTC;

		/// <summary>
		/// DEFAULT_ON_OVERLAP
		/// </summary>
		public const OverlapStrategy DEFAULT_ON_OVERLAP = OverlapStrategy.SkipNext;

		/// <summary>
		/// DEFAULT_INTERVAL
		/// </summary>
		public const int DEFAULT_INTERVAL = 0;

		/// <summary>
		/// DEFAULT_INTERVAL_TYPE
		/// </summary>
		public const IntervalType DEFAULT_INTERVAL_TYPE = IntervalType.Minute;

		/// <summary>
		/// DEFAULT_ENABLED
		/// </summary>
		public const bool DEFAULT_ENABLED = false;

		private readonly UndoAware<DateTime> _startDateTime;
		private readonly UndoAware<TimeZoneEnum> _timeZone;
		private readonly UndoAware<Schedule> _schedule;
		private readonly UndoAware<OverlapStrategy> _onOverlap;
		private readonly UndoAware<int> _interval;
		private readonly UndoAware<IntervalType> _intervalType;
		private readonly UndoAware<MicroflowIdentifier> _microflowId;
		private readonly UndoAware<bool> _enabled;

		/// <summary>
		/// Returns whether this document is automatically used, and thereby is never to be regarded as unused.
		/// </summary>
		public override bool UsedImplicitly => true;

		/// <summary>
		/// Specifies that the scheduled event should be ignored until the start time defined by this property.
		/// This operation is always done in UTC. Should be an UTC DateTime.
		/// </summary>
		public DateTime StartDateTime
		{
			get => StartDateTimeStorage;
			set
			{
				// Local and Unspecified kinds are both rejected here. StartDateTimeStorage has no
				// such check.
				if (value.Kind != DateTimeKind.Utc)
				{
					throw new ArgumentException(nameof(value) + " should be an UTC DateTime.");
				}
				StartDateTimeStorage = value;
			}
		}

		/// <summary>
		/// Microflow to execute when this scheduled event is triggered.
		/// </summary>
		public IMicroflow Microflow => MicroflowId.Resolve(this);

		/// <summary>
		/// Constructor for this class.
		/// </summary>
		/// <param name="container"></param>
		/// <param name="name"></param>
		public ScheduledEvent(IFolder container, string name) : base(container, name)
		{
			// Defaults to the current UTC time, so the starting value already meets the UTC rule
			// in StartDateTime.
			_startDateTime = new UndoAware<DateTime>(this, DateTime.UtcNow);
			_timeZone = new UndoAware<TimeZoneEnum>(this, TimeZoneEnum.UTC);
			_schedule = new UndoAware<Schedule>(this, null);
			_onOverlap = new UndoAware<OverlapStrategy>(this, OverlapStrategy.SkipNext);
			_interval = new UndoAware<int>(this, 0);
			_intervalType = new UndoAware<IntervalType>(this, IntervalType.Minute);
			_microflowId = new UndoAware<MicroflowIdentifier>(this, null);
			_enabled = new UndoAware<bool>(this, false);
		}

		/// <summary>
		/// Constructor for this class.
		/// </summary>
		/// <param name="container"></param>
		[UsedImplicitly]
		private ScheduledEvent(IFolder container) : this(container, "")
		{
		}

		[ModelProperty("StartDateTime", RetentionType.Embedded, SdkName = "startDateTime")]
		private DateTime StartDateTimeStorage
		{
			get => _startDateTime.Value;
			set => _startDateTime.Value = value;
		}

		/// <summary>
		/// Specifying the time zone for <code>StartDateTime</code> is always done in UTC.
		/// </summary>
		[ModelProperty("TimeZone", RetentionType.Embedded, SdkName = "timeZone")]
		public TimeZoneEnum TimeZone
		{
			get => _timeZone.Value;
			set => _timeZone.Value = value;
		}

		/// <summary>
		/// The schedule to use when calculating next run date. Overrides Interval and IntervalType when used.
		/// </summary>
		[ModelProperty("Schedule", RetentionType.Embedded, SdkName = "schedule", Optional = true)]
		public Schedule Schedule
		{
			get => _schedule.Value;
			set
			{
				// The container is set only for a non-null schedule. Setting null just clears the
				// value.
				_schedule.Value = value;
				if (value != null)
				{
					value.Container = this;
				}
			}
		}

		/// <summary>
		/// Specifies what to do in case the same scheduled event is currently still running when this scheduled event is triggered.
		/// <code>skipnext</code>: skip this scheduled event in case the same scheduled event is already being executed, this is the default value.
		/// <code>queue</code>: queue this scheduled event in case the same scheduled event is already being executed.
		/// <code>independent</code>: do not check whether the same scheduled event is already being executed.
		/// </summary>
		[ModelProperty("OnOverlap", RetentionType.Embedded, SdkName = "onOverlap")]
		public OverlapStrategy OnOverlap
		{
			get => _onOverlap.Value;
			set => _onOverlap.Value = value;
		}

		/// <summary>
		/// Specifies the interval at which this scheduled event should be triggered. This property must be a positive. integer value.
		/// </summary>
		[ModelProperty("Interval", RetentionType.Embedded, SdkName = "interval")]
		public int Interval
		{
			get => _interval.Value;
			set => _interval.Value = value;
		}

		/// <summary>
		/// Specifies how the interval should be interpreted. Valid values are <code>Minute</code>, <code>Hour</code>, <code>Day</code>, <code>Week</code>, <code>Month</code> and <code>Year</code>.
		/// </summary>
		[ModelProperty("IntervalType", RetentionType.Embedded, SdkName = "intervalType")]
		public IntervalType IntervalType
		{
			get => _intervalType.Value;
			set => _intervalType.Value = value;
		}

		/// <summary>
		/// Specifies a reference to the microflow this scheduled event should execute when it is triggered.
		/// </summary>
		[ModelProperty("Microflow", RetentionType.Embedded, SdkName = "microflow", Optional = true)]
		public MicroflowIdentifier MicroflowId
		{
			get => _microflowId.Value;
			set => _microflowId.Value = value;
		}

		/// <summary>
		/// Specifies whether this scheduled event should be enabled. This property is calculated by Zenranix Studio at runtime and will initially be set to <code>false</code> for new scheduled events.
		/// This property will be false by default. However, during the first check of the project, this property will be set to true when the scheduled event is not using the default values anymore.
		/// If this is undesired, for example you don't want to use this scheduled event at all (yet), then mark the scheduled event as 'disabled' in the Modeler to indicate to Zenranix Studio that this
		/// scheduled event should never be enabled. This means that this scheduled event will not automatically be enabled by Zenranix Studio at runtime.
		/// </summary>
		[ModelProperty("Enabled", RetentionType.Backup, SdkName = "enabled")]
		public bool Enabled
		{
			get => _enabled.Value;
			set => _enabled.Value = value;
		}

		/// <summary>
		/// Documentation that is synced with the backend.
		/// </summary>
		[ModelProperty("Documentation", RetentionType.Preserved, SdkName = "documentationRuntime")]
		private string DocumentationRuntime => GetDocumentationRuntime();

		/// <summary>
		/// We do not want to return the documentation in the golden version which could potentially contains NDSL
		/// </summary>
		private string GetDocumentationRuntime()
		{
			return Documentation;
		}

		/// <summary>
		/// <see cref="IHasUsages.CollectUsages"/>
		/// </summary>
		public void CollectUsages(AddUsageCallback addUsage)
		{
            addUsage.Invoke(this, MicroflowId, "Microflow");
		}

		/// <summary>
		/// Name of the help page for scheduled events.
		/// </summary>
		public override string GetHelpPageName()
		{
			return "scheduled-events";
		}

		/// <summary>
		/// <see cref="IDocumentObject.Check"/>
		/// </summary>
		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// Resolve is only reached once a microflow is set. Without one, only CE0077 is
			// reported.
			if (MicroflowId == null)
			{
				problems.AddError(ProblemDescriptions.CE0077__NO_MICROFLOW_SPECIFIED).At(this);
			}
			else
			{
				IMicroflow microflow = MicroflowId.Resolve(this);
				// The microflow is checked against an empty parameter list.
				Result result = microflow.CheckSignature(new List<DataType>(), DataType.Unknown);
				ProblemsUtil.AddErrorIfFailed(problems, result).AtProperty(this, "Microflow").At(microflow);

				if (microflow.ApplyEntityAccess)
				{
					problems.AddError(ProblemDescriptions.CE0147__MICROFLOW_OF_SCHEDULED_EVENT_SHOULD_NOT_APPLY_ENTITY_ACCESS)
						.AtProperty(this, "Microflow")
						.At(microflow);
				}
			}

			// A null Schedule means the event only has the Interval and IntervalType settings, so
			// it gets CE0190 along with the fix-up actions.
			if (Schedule == null)
			{
				problems
					.AddError(ProblemDescriptions.CE0190__LEGACY_SCHEDULED_EVENT_REMOVED)
					.At(this)
					.AddTasks((t, _) => SuggestRemedies()(t));
			}

		}

		private Action<ITaskRegistry> SuggestRemedies()
		{
			// An Interval of zero gets only the deletion action. This also keeps the "12 %
			// Interval" in SuggestMonthRemedies from dividing by zero.
			if (Interval == 0) return SuggestDeletion;
			return IntervalType switch
			{
				IntervalType.Year => SuggestYearRemedies,
				IntervalType.Month => SuggestMonthRemedies,
				IntervalType.Week => SuggestWeekRemedies,
				IntervalType.Day => SuggestDayRemedies,
				IntervalType.Hour => SuggestHourRemedies,
				IntervalType.Second or IntervalType.Minute => SuggestMinuteRemedies,
				_ => throw new Exception($"Unknown interval type {IntervalType}"),
			};
		}

		private void SuggestYearRemedies(ITaskRegistry registry)
		{
			// Interval 1 maps exactly onto a yearly schedule. Any other interval becomes "every
			// year", because the new schedule has no multiplier.
			var action = Interval == 1
				? "Change the schedule to real Yearly"
				: "Change the schedule to occur every year";

			registry.RegisterAction(
				action,
				() =>
				{
					// StartDateTime is UTC, so the month, day, hour and minute copied here are UTC
					// values.
					this.JustDo(() => Schedule = new YearDateSchedule(this)
					{
						Month = StartDateTime.Month,
						DayOfMonth = StartDateTime.Day,
						HourOfDay = StartDateTime.Hour,
						MinuteOfHour = StartDateTime.Minute,
					});
					this.ObsoleteEdit();
				});

			// Every conversion action is offered together with deletion.
			SuggestDeletion(registry);
		}

		private void SuggestMonthRemedies(ITaskRegistry registry)
		{
			// The interval is kept only when it divides 12 evenly. For example, Interval 3 with a
			// start in May gives multiplier 3 and offset (5 - 1) % 3 = 1. Interval 5 gives 12 % 5
			// = 2, so the schedule falls back to every month with offset 0.
			var (interval, monthOffset, action) = (12 % Interval != 0)
				? (1, 0, "Change the schedule to occur every month")
				: (Interval,
					(StartDateTime.Month - 1) % Interval,
					"Change the schedule to real Monthly"
				);

			registry.RegisterAction(
				action,
				() =>
				{
					this.JustDo(() => Schedule = new MonthDateSchedule(this)
					{
						Multiplier = interval,
						MonthOffset = monthOffset,
						DayOfMonth = StartDateTime.Day,
						HourOfDay = StartDateTime.Hour,
						MinuteOfHour = StartDateTime.Minute,
					});
					this.ObsoleteEdit();
				});

			SuggestDeletion(registry);
		}

		private void SuggestWeekRemedies(ITaskRegistry registry)
		{
			registry.RegisterAction(
				"Change the schedule to occur every week",
				() =>
				{
					this.JustDo(() =>
					{
						var weekSchedule = new WeekSchedule(this)
						{
							HourOfDay = StartDateTime.Hour,
							MinuteOfHour = StartDateTime.Minute
						};
						// The single weekday comes from the UTC start date. The week interval is
						// dropped, so an Interval of 2 weeks becomes every week.
						weekSchedule.SetFromList(
							new List<Weekday> { Weekdays.FromDayOfWeek(StartDateTime.DayOfWeek) }
						);
						Schedule = weekSchedule;
					});

					this.ObsoleteEdit();
				}
			);

			SuggestDeletion(registry);
		}

		private void SuggestDayRemedies(ITaskRegistry registry)
		{
			registry.RegisterAction(
				"Change the schedule to occur every day",
				() =>
				{
					// The day interval is not carried over. Only the start hour and minute are
					// kept.
					this.JustDo(() => Schedule = new DaySchedule(this)
					{
						HourOfDay = StartDateTime.Hour,
						MinuteOfHour = StartDateTime.Minute,
					});

					this.ObsoleteEdit();
				}
			);

			SuggestDeletion(registry);
		}

		private void SuggestHourRemedies(ITaskRegistry registry)
		{
			registry.RegisterAction(
				"Change the schedule to occur every hour",
				() =>
				{
					// Only the start minute is copied, as the offset. The hour interval is not set
					// on the new schedule.
					this.JustDo(() => Schedule = new HourSchedule(this)
					{
						MinuteOffset = StartDateTime.Minute,
					});

					this.ObsoleteEdit();
				}
			);

			SuggestDeletion(registry);
		}

		private void SuggestMinuteRemedies(ITaskRegistry registry)
		{
			registry.RegisterAction(
				"Change the schedule to occur every minute",
				() =>
				{
					// Both Second and Minute intervals end up here. Neither the interval nor the
					// start time is copied.
					this.JustDo(() => Schedule = new MinuteSchedule(this));

					this.ObsoleteEdit();
				}
			);

			SuggestDeletion(registry);
		}

		private void SuggestDeletion(ITaskRegistry registry)
		{
			registry.RegisterAction(
				"Delete the Scheduled event",
				() =>
				{
					var deleter = new Deleter(this);
					// The deletion runs only after the user confirms, and it cannot be undone.
					if (deleter.ConfirmDeleteWithoutUndo(new List<IIdentifiable> { this }))
					{
						deleter.DeleteUnit(this, Delete, () => true);
					}
				}
			);
		}

		/// <summary>
		/// A fixed en-US culture keeps the repeats text in English, whatever the user's locale.
		/// </summary>
		private readonly CultureInfo enUsCulture = CultureInfo.CreateSpecificCulture("en-US");

		/// <summary>
		/// Returns what to display in "repeats" in the microflow tree
		/// </summary>
		public string GetRepeatsText()
		{
			string singularOrPlural;
			switch (Schedule)
			{
				case YearDateSchedule schedule:
				{
					return $"Every year on {FormatDate(schedule.Month, schedule.DayOfMonth)} at {FormatTime(schedule.HourOfDay, schedule.MinuteOfHour)}";
				}
				case YearWeekdaySchedule schedule:
				{
					var monthName = GetMonthName(schedule.Month);

					return $"Every year in {monthName} on the {ObjectUtil.ToLowerString(schedule.DaySelector)} {schedule.Weekday} of the month at {FormatTime(schedule.HourOfDay, schedule.MinuteOfHour)}";
				}
				case MonthDateSchedule schedule:
				{
					return $"Every {FormatMonth(schedule.Multiplier)} on day {schedule.DayOfMonth} of the month at {FormatTime(schedule.HourOfDay, schedule.MinuteOfHour)}";
				}
				case MonthWeekdaySchedule schedule:
				{
					return $"Every {FormatMonth(schedule.Multiplier)} on the {ObjectUtil.ToLowerString(schedule.DaySelector)} {schedule.Weekday} of the month at {FormatTime(schedule.HourOfDay, schedule.MinuteOfHour)}";
				}
				case WeekSchedule schedule:
				{
					var weekdayList = schedule.GetList();
					// A week schedule with no weekdays selected gives an empty text.
					return weekdayList.Count == 0
						? ""
						: $"Every week on {string.Join(", ", weekdayList.ToArray())} at {FormatTime(schedule.HourOfDay, schedule.MinuteOfHour)}";
				}
				case DaySchedule schedule:
				{
					return $"Every day at {FormatTime(schedule.HourOfDay, schedule.MinuteOfHour)}";
				}
				case HourSchedule schedule:
				{
					// A multiplier of 1 reads "hour", and a multiplier of 3 reads "3 hours".
					singularOrPlural = schedule.Multiplier == 1 ? "hour" : $"{schedule.Multiplier} hours";
					return $"Every {singularOrPlural} at minute {schedule.MinuteOffset}";
				}
				case MinuteSchedule schedule:
				{
					singularOrPlural = schedule.Multiplier == 1 ? "minute" : $"{schedule.Multiplier} minutes";
					return $"Every {singularOrPlural}";
				}
				default:
				{
					// This branch also covers a null Schedule. Interval 3 with Day gives "Every 3
					// days", Interval 1 with Minute gives "Every 1 minute", and zero gives an
					// empty text.
					if (Interval != 0)
					{
						return $"Every {Interval} {IntervalType.ToString().ToLowerInvariant()}" + (Interval > 1 ? "s" : "");
					}
					return "";
				}
			}
		}

		private string FormatTime(int hour, int minute)
		{
			// TimeOnly throws when the hour is outside 0–23 or the minute is outside 0–59. The "t"
			// format gives, for example, "2:05 PM".
			var time = new TimeOnly(hour, minute);
			return time.ToString("t", enUsCulture);
		}

		private string FormatDate(int month, int dayOfMonth)
		{
			// A leap year is used only to build a valid date, so February 29 is accepted. The "m"
			// format gives the month and day, for example "March 5". An invalid day for the month throws.
			var date = new DateOnly(2000, month, dayOfMonth);
			return date.ToString("m", enUsCulture);
		}

		private string GetMonthName(int month)
		{
			// Expects a month from 1 to 12. For example, 3 gives "March".
			return enUsCulture.DateTimeFormat.GetMonthName(month);
		}

		private string FormatMonth(int m)
		{
			// 1 gives "month", and 4 gives "4 months".
			return m == 1 ? "month" : $"{m} months";
		}
	}
}

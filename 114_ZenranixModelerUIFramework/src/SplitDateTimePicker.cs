/*
 * A StackLayout that edits one DateTime through a date picker, a time picker, or both, depending
 * on the mode. When a picker changes, the date from the date picker and the time from the time
 * picker are combined into the stored value and ValueChanged is raised. Setting Value pushes the
 * value into the existing pickers with their handlers detached, then raises ValueChanged once. A
 * missing part falls back to default(DateTime): midnight for the time in Date mode, and year 1,
 * month 1, day 1 for the date in Time mode.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Controls.Containers;
using Zenranix.Modeler.Controls.DateTimePickers;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// A date time picker that splits the date and time to 2 separate pickers:
    /// one for the date and one for the time.
    /// </summary>
    internal class SplitDateTimePicker : StackLayout
    {
        /// <summary>
        /// Null unless the mode is Date or DateTime; timePicker is null unless the mode is Time or
        /// DateTime.
        /// </summary>
        private readonly CustomDateTimePicker datePicker;
        private readonly CustomDateTimePicker timePicker;
        /// <summary>
        /// Only replaced by the Value setter, or by a picker change in which no existing picker
        /// holds null.
        /// </summary>
        private DateTime value;

        public event Action<DateTime> ValueChanged;

        public DateTime Value
        {
            get => value;
            set
            {
                this.value = value;
                UpdateValue(datePicker, value);
                UpdateValue(timePicker, value);
                // Raised on every assignment, even when the new value equals the old one.
                ValueChanged?.Invoke(value);
            }
        }

        public bool ReadOnly
        {
            get
            {
                // When both pickers exist, the control counts as read-only only if both of them
                // are.
                if (datePicker != null && timePicker != null)
                {
                    return datePicker.ReadOnly && timePicker.ReadOnly;
                }


                // With one picker, its flag is returned; the property pattern yields false if
                // timePicker is also null.
                return datePicker != null ? datePicker.ReadOnly : timePicker is {ReadOnly: true};
            }
            set
            {
                if (datePicker != null)
                {
                    datePicker.ReadOnly = value;
                }

                if (timePicker != null)
                {
                    timePicker.ReadOnly = value;
                }
            }
        }

        public SplitDateTimePicker(
            DateTimePickerMode mode = DateTimePickerMode.DateTime,
            DateFormat dateFormat = DateFormat.ShortDate,
            TimeFormat timeFormat = TimeFormat.ShortTime)
        {
            Style = "SplitDateTimePickerStyle";

            // Each case returns right away; enum values outside the three modes throw.
            switch (mode)
            {
                case DateTimePickerMode.Date:
                    datePicker = CreateDatePart(dateFormat);
                    Items.Add(datePicker);
                    return;
                case DateTimePickerMode.Time:
                    timePicker = CreateTimePart(timeFormat);
                    Items.Add(timePicker);
                    return;
                case DateTimePickerMode.DateTime:
                    datePicker = CreateDatePart(dateFormat);
                    Items.Add(datePicker);
                    Items.AddSpacing();
                    timePicker = CreateTimePart(timeFormat);
                    Items.Add(timePicker);
                    return;
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }

        private CustomDateTimePicker CreateDatePart(DateFormat dateFormat)
        {
            CustomDateTimePicker picker = new()
            {
                ID = "DatePicker"
            };
            picker.SwitchToDateMode(dateFormat);
            picker.ValueChanged += OnValueChanged;
            return picker;
        }

        private CustomDateTimePicker CreateTimePart(TimeFormat timeFormat)
        {
            CustomDateTimePicker picker = new()
            {
                ID = "TimePicker"
            };
            picker.SwitchToTimeMode(timeFormat);
            picker.ValueChanged += OnValueChanged;
            return picker;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            // A picker that was cleared leaves the previous value and raises nothing.
            if (datePicker is { Value: null } || timePicker is { Value: null })
            {
                // no change after ReadOnly update or after reset to null after pressing delete or backspace

                return;
            }

            var (year, month, day) = GetDate();
            var (hour, minute, second) = GetTime();

            // Milliseconds are not carried over. In Time mode with 14:30:15 picked, GetDate
            // supplies year 1, month 1, day 1, so the value becomes year 1, month 1, day 1 at
            // 14:30:15.
            value = new DateTime(year, month, day, hour, minute, second);
            ValueChanged?.Invoke(value);
        }

        private (int year, int month, int day) GetDate()
        {
            // A missing picker or a null value gives default(DateTime), whose date is year 1,
            // month 1, day 1.
            var date = (datePicker?.Value).GetValueOrDefault();
            return (date.Year, date.Month, date.Day);
        }

        private (int hour, int minute, int second) GetTime()
        {
            // Likewise, a missing picker or null value gives the time 00:00:00.
            DateTime time = (timePicker?.Value).GetValueOrDefault();
            return (time.Hour, time.Minute, time.Second);
        }

        private void UpdateValue(DateTimePicker dateTimePicker, DateTime newValue)
        {
            if (dateTimePicker != null)
            {
                // Detaching keeps OnValueChanged from recombining half-updated picker values
                // during a programmatic set; the Value setter raises the event itself.
                dateTimePicker.ValueChanged -= OnValueChanged;
                dateTimePicker.Value = newValue;
                dateTimePicker.ValueChanged += OnValueChanged;
            }
        }
    }
}

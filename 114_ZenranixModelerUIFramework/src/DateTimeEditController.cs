/*
 * Edits a DateTime property with a SplitDateTimePicker built from the mode and formats given at
 * construction. Values from the property are pushed with the change handler detached. User edits
 * go to SetValue, followed by RaisePropertyValueChanged.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Controls.DateTimePickers;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// DateTime editor that uses a SplitDateTimePicker and by default shows the date in long form
    /// with a truncated time.
    /// </summary>
    public sealed class DateTimeEditController : NormalEditController<DateTime>
    {
        private SplitDateTimePicker control;
        private readonly DateTimePickerMode mode;
        private readonly DateFormat dateFormat;
        private readonly TimeFormat timeFormat;

        public DateTimeEditController(DateTimePickerMode mode = DateTimePickerMode.DateTime,
            DateFormat dateFormat = DateFormat.LongDate, TimeFormat timeFormat = TimeFormat.ShortTime, bool showLabel = true) : base(showLabel)
        {
            this.mode = mode;
            this.dateFormat = dateFormat;
            this.timeFormat = timeFormat;
        }

        protected override Control CreateEtoEditControl()
        {
            control = new SplitDateTimePicker(mode, dateFormat, timeFormat)
            {
                ID = "SplitDateTimePicker"
            };
            // The picker reports the new DateTime directly, so OnValueChanged needs no parsing.
            control.ValueChanged += OnValueChanged;
            return control;
        }

        protected override void UpdateEtoEditControl()
        {
            var newValue = Property.GetValue();
            if(control.Value != newValue)
            {
                // Detached so that setting the value does not call OnValueChanged and write the
                // same value back.
                control.ValueChanged -= OnValueChanged;
                control.Value = newValue;
                control.ValueChanged += OnValueChanged;
            }

            // ReadOnly should be the negation of IsEditable. When it equals IsEditable instead,
            // for example editable true and ReadOnly true, it is out of sync and gets corrected.
            if (control.ReadOnly == Property.IsEditable)
            {
                control.ReadOnly = !Property.IsEditable;
            }
        }

        private void OnValueChanged(DateTime newValue)
        {
            Property.SetValue(newValue);
            RaisePropertyValueChanged();
        }
    }
}

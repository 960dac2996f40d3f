/*
 * Extends Eto's date-time picker with a read-only flag and with switching between date and time
 * display. Every member forwards to the platform handler, which must implement the nested
 * interface. The Handler attribute names that interface, so Eto resolves the registered handler
 * for it.
 */
using Eto;
using Eto.Forms;
using System.ComponentModel;

namespace Zenranix.Modeler.Controls.DateTimePickers
{
    [Handler(typeof(ICustomDateTimePickerHandler))]
    public class CustomDateTimePicker : DateTimePicker
    {
        /// <summary>
        /// Hides the base Handler with a cast; a handler that does not implement the interface
        /// makes this cast throw InvalidCastException.
        /// </summary>
        private new ICustomDateTimePickerHandler Handler => (ICustomDateTimePickerHandler)base.Handler;

        public bool ReadOnly
        {
            get { return this.Handler.ReadOnly; }
            set { this.Handler.ReadOnly = value; }
        }

        public void SwitchToDateMode(DateFormat dateFormat = DateFormat.LongDate)
        {
            this.Handler.SwitchToDateMode(dateFormat);
        }

        public void SwitchToTimeMode(TimeFormat timeFormat = TimeFormat.LongTime)
        {
            this.Handler.SwitchToTimeMode(timeFormat);
        }

        public interface ICustomDateTimePickerHandler : DateTimePicker.IHandler
        {
            bool ReadOnly { get; set; }
            void SwitchToDateMode(DateFormat dateFormat = DateFormat.LongDate);
            void SwitchToTimeMode(TimeFormat timeFormat = TimeFormat.LongTime);
        }
    }
}

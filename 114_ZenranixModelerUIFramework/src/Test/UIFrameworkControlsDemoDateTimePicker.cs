/*
 * Shows date and time pickers in several date and time formats, all bound to one DateTime
 * property. A read-only text box displays the current value, and a read-only row checks how a
 * picker lines up next to a disabled button and a read-only text box.
 */
using Zenranix.Modeler.Controls.DateTimePickers;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework.Test
{
    
    public class UIFrameworkControlsDemoDateTimePicker : IComponentTest
    {
        /// <summary>
        /// The type is fully qualified because this property, named DateTime, hides the type name
        /// inside the class. The value starts as the moment the demo object was created.
        /// </summary>
        private System.DateTime DateTime { get; set; } = System.DateTime.Now;
        
        public void CollectControls(IGroup grp)
        {
            {
                grp.AddGroupBox(Localizations.NotI18n("Long date and time format")).AddFormControl(Localizations.NotI18n("Select a date and time"),
                    new DateTimeEditController(Eto.Forms.DateTimePickerMode.DateTime, DateFormat.LongDate, TimeFormat.LongTime, true))
                    .Get(() => DateTime).Set(v => DateTime = v);
            }
            {
                var group = grp.AddGroupBox(Localizations.NotI18n("Short date and time format"));
                // Both pickers here and the long-format picker above read and write the same
                // property, so a change in any one of them is the value the others show.
                group.AddFormControl(Localizations.NotI18n("Select a date"), new DateTimeEditController(Eto.Forms.DateTimePickerMode.Date, DateFormat.ShortDate, TimeFormat.LongTime, true)).Get(() => DateTime).Set(v => DateTime = v);
                group.AddFormControl(Localizations.NotI18n("Select time"), new DateTimeEditController(Eto.Forms.DateTimePickerMode.Time, DateFormat.LongDate, TimeFormat.ShortTime, true)).Get(() => DateTime).Set(v => DateTime = v);
            }
            {
                // Has no setter and formats the value with DateTime.ToString(), so it only mirrors
                // what the pickers have set.
                grp.AddGroupBox(Localizations.NotI18n("Selected Value")).AddTextBox(Localizations.NotI18n("Selected value"), readOnly: true).Get(() => DateTime.ToString()).ShowLabel(false);
            }
            {
                var table = grp.AddGroupBox(Localizations.NotI18n("Readonly")).AddTable();
                // Supplies Get without Set, which makes this picker the read-only example beside
                // the disabled button and the read-only text box.
                table.AddColumn(ColumnWidth.SizeToContent).
                    AddFormControl(Localizations.NotI18n("Select a date and time"), new DateTimeEditController(Eto.Forms.DateTimePickerMode.DateTime, DateFormat.ShortDate, TimeFormat.ShortTime, true)).
                    Get(() => DateTime).ShowLabel(false);
                table.AddSpacing();
                table.AddColumn(ColumnWidth.SizeToContent).AddButton(Localizations.NotI18n("Button"), () => { }, 0).Enabled(false);
                table.AddSpacing();
                table.AddColumn(ColumnWidth.SizeToContent).AddTextBox(Localizations.NotI18n("TextBox"), readOnly: true). 
                    Get(() => "Readonly").ShowLabel(false);
            }
        }
    }
}

/*
 * Registers one Eto style for the split date/time picker's StackLayout: horizontal, 24 pixels
 * high, with children stretched to fill that height.
 */
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework
{
    [StylesInitializer(int.MaxValue)]
    public static class DateTimeStyling
    {
        public const string SPLIT_DATE_TIME_PICKER_STYLE = "SplitDateTimePickerStyle";

        public static void Init()
        {
            Style.Add<StackLayout>(SPLIT_DATE_TIME_PICKER_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.Height = 24;
                stackLayout.VerticalContentAlignment = VerticalAlignment.Stretch;
            });
        }
    }
}

/*
 * One-way binding converter from the application's default dock position to the docking library's
 * Side; converting back leaves the source unchanged.
 */
using System;
using System.Windows.Data;
using ActiproSoftware.Windows.Controls;
using Zenranix.Modeler.Core.View.MainWindow;

namespace Zenranix.Modeler.Core.View.Windows
{
    internal class DockSideConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxes the bound value, so null throws and any other type fails the cast.
            var defaultDockPosition = (DefaultDockPosition)value;
            switch (defaultDockPosition)
            {
                case DefaultDockPosition.Left:
                    return Side.Left;
                case DefaultDockPosition.Right:
                    return Side.Right;
                case DefaultDockPosition.Bottom:
                    return Side.Bottom;
                // Only Left, Right and Bottom have a Side here; any other value throws.
                default:
                    throw new ArgumentOutOfRangeException(nameof(defaultDockPosition), defaultDockPosition, null);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Windows.Data.Binding.DoNothing;
        }
    }
}

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Zenranix.Modeler.Theming.Windows.Converters
{
    /// <summary>
    /// Shows an element whose bound value is set and collapses it (taking no space) when the value is null.
    /// </summary>
    public class ObjectToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

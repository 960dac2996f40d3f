using System;
using System.Globalization;
using System.Windows.Data;
using Eto.Wpf;

namespace Zenranix.Modeler.Theming.Windows.Converters
{
    /// <summary>
    /// Binds an Eto image to a WPF image source; anything that is no Eto image gives no source.
    /// </summary>
    public class EtoImageToWpfImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as Eto.Drawing.Image)?.ToWpf();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

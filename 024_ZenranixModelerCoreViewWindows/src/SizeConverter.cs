/*
 * Converts between Eto and WPF sizes for bindings in both directions, mapping null to each side's
 * Empty size.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Eto.Drawing;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Windows
{
    [UsedImplicitly]
    internal class SizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                // WPF's Empty size has negative-infinity width and height, not zero.
                return global::System.Windows.Size.Empty;
            }
            var size = (Eto.Drawing.Size)value;
            return new global::System.Windows.Size(size.Width, size.Height);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return Eto.Drawing.Size.Empty;
            }
            var size = (global::System.Windows.Size)value;
            // Casting to int truncates toward zero, so 12.7 by 3.2 becomes 12 by 3.
            return new Eto.Drawing.Size((int)size.Width, (int)size.Height);
        }
    }
}

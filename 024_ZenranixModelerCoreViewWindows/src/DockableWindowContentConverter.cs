/*
 * Binding converter that gives docking windows the native WPF element of an Eto control, so Eto
 * content can be shown in them; changes never flow back.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Eto.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Windows
{
    [UsedImplicitly]
    internal class DockableWindowContentConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not an Eto Control throws InvalidCastException.
            return WpfHelpers.ToNative((Control)value, true);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Windows.Data.Binding.DoNothing;
        }
    }
}

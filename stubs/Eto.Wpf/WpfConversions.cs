// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): conversions between Eto and WPF values.
using System.Windows;
using System.Windows.Media;

namespace Eto.Wpf
{
    public static class WpfConversions
    {
        public static Color ToWpf(this Eto.Drawing.Color value)
        {
            return Color.FromArgb((byte)value.Ab, (byte)value.Rb, (byte)value.Gb, (byte)value.Bb);
        }

        public static Brush ToWpf(this Eto.Drawing.Brush brush)
        {
            // the WPF brush the Eto brush wraps; a solid brush without one gets a brush of its color
            if (brush?.ControlObject is Brush wpfBrush)
            {
                return wpfBrush;
            }
            return brush is Eto.Drawing.SolidBrush solid ? solid.Color.ToWpfBrush() : null;
        }

        public static Brush ToWpfBrush(this Eto.Drawing.Color value, Brush brush = null)
        {
            // a given solid brush that is not frozen is reused with the new color
            if (brush is SolidColorBrush solid && !solid.IsFrozen)
            {
                solid.Color = value.ToWpf();
                return solid;
            }
            return new SolidColorBrush(value.ToWpf());
        }

        public static Eto.Drawing.Color ToEtoColor(this Color value)
        {
            return Eto.Drawing.Color.FromArgb(value.R, value.G, value.B, value.A);
        }

        public static Eto.Drawing.Color ToEtoColor(this Brush brush)
        {
            return brush is SolidColorBrush solid ? solid.Color.ToEtoColor() : Eto.Drawing.Colors.Transparent;
        }

        /// <summary>
        /// The WPF image of an Eto image: the WPF image source it wraps, or the encoded bytes a stand-in
        /// bitmap keeps, decoded; null for no image.
        /// </summary>
        public static ImageSource ToWpf(this Eto.Drawing.Image image)
        {
            switch (image?.ControlObject)
            {
                case ImageSource source:
                    return source;
                case byte[] bytes when bytes.Length > 0:
                    return System.Windows.Media.Imaging.BitmapFrame.Create(new System.IO.MemoryStream(bytes), System.Windows.Media.Imaging.BitmapCreateOptions.None, System.Windows.Media.Imaging.BitmapCacheOption.OnLoad);
                default:
                    return null;
            }
        }

        public static Point ToWpf(this Eto.Drawing.PointF value)
        {
            return new Point(value.X, value.Y);
        }

        public static Eto.Drawing.PointF ToEto(this Point value)
        {
            return new Eto.Drawing.PointF((float)value.X, (float)value.Y);
        }
    }
}

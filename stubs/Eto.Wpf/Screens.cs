// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): plain handlers of the screens, with no WPF type in them (so
// that they are made under Mono too): the displays as WinForms knows them (under Mono, those of the X server), at the
// scale of one.
using System.Collections.Generic;
using System.Linq;

namespace Eto.Wpf.Forms
{
    public class PlainScreensHandler : Eto.Forms.Screen.IScreensHandler
    {
        public IEnumerable<Eto.Forms.Screen> Screens => System.Windows.Forms.Screen.AllScreens.Select(screen => new Eto.Forms.Screen(new PlainScreenHandler(screen))).ToList();

        public Eto.Forms.Screen PrimaryScreen => new Eto.Forms.Screen(new PlainScreenHandler(System.Windows.Forms.Screen.PrimaryScreen));
    }

    public class PlainScreenHandler : Eto.WidgetHandler<System.Windows.Forms.Screen, Eto.Forms.Screen>, Eto.Forms.Screen.IHandler
    {
        public PlainScreenHandler(System.Windows.Forms.Screen screen)
        {
            Control = screen;
        }

        public Eto.Drawing.RectangleF Bounds => ToEto(Control.Bounds);

        public Eto.Drawing.RectangleF WorkingArea => ToEto(Control.WorkingArea);

        public int BitsPerPixel => Control.BitsPerPixel;

        public bool IsPrimary => Control.Primary;

        public float RealScale => 1;

        public float Scale => 1;

        public Eto.Drawing.Image GetImage(Eto.Drawing.RectangleF rect) => null;

        private static Eto.Drawing.RectangleF ToEto(System.Drawing.Rectangle rectangle) =>
            new Eto.Drawing.RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
    }
}

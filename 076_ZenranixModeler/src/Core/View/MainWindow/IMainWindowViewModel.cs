/*
 * Holds the main window's position, size and window state, exposes the dock view model, and closes
 * given a restore location and size.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    public interface IMainWindowViewModel
    {
        Point Location { get; [UsedImplicitly] set; }
        Size Size { get; [UsedImplicitly] set; }
        WindowState WindowState { get; [UsedImplicitly] set; }
        IMxDockViewModel MxDockViewModel { get; }

        void Init();
        bool Close(Point restoreLocation, Size restoreSize);
    }
}

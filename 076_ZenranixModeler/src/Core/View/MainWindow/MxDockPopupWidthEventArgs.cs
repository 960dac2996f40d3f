/*
 * Carries a popup width that starts at -1 and stays so unless a handler sets Width.
 */
using System;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    public  class MxDockPopupWidthEventArgs : EventArgs
    {
        public int Width { get; set; } = -1;
    }
}

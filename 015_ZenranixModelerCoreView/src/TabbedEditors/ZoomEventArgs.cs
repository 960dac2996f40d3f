/*
 * Event data carrying a zoom factor that is fixed once constructed.
 */
using System;

namespace Zenranix.Modeler.Core.View.TabbedEditors
{
    public class ZoomEventArgs : EventArgs
    {
        public float ZoomFactor { get; }

        public ZoomEventArgs(float zoomFactor)
        {
            ZoomFactor = zoomFactor;
        }
    }
}

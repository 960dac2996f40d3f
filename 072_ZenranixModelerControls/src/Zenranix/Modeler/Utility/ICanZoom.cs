/*
 * Zoomable view that exposes its current zoom factor, raises a Zoom event with ZoomEventArgs, and
 * sets a new factor through ZoomTo.
 */
using System;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core.View.TabbedEditors;

namespace Zenranix.Modeler.Utility
{
    public interface ICanZoom
    {
        float ZoomFactor { get; }

        event EventHandler<ZoomEventArgs> Zoom;

        void ZoomTo(float newZoomFactor);
    }
}

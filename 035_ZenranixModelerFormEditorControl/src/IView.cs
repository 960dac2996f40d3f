/*
 * The base contract every editor view implements: its rectangle, its container, its tab-stop and
 * selectable flags, property editing, and two paint passes, a normal one and an overlay.
 */
using System.Drawing;

namespace Zenranix.Modeler.FormEditorControls
{
    public interface IView
    {
        Rectangle Rectangle { get; }
        IContainerView ContainerView { get; }
        bool TabStop { get; }
        bool CanEditProperties { get; }
        void EditProperties();
        void Paint(Graphics graphics);
        void PaintOverlay(Graphics graphics);
        bool CanBeSelected { get; }
    }
}

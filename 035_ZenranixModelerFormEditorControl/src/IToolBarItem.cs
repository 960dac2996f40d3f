/*
 * A toolbox entry, with a caption and an image, that creates a moveable view for a given
 * container.
 */
using System.Drawing;

namespace Zenranix.Modeler.FormEditorControls
{
    public interface IToolBarItem
    {
        string Caption { get; }
        Image Image { get; }
        IMoveableView CreateElement(IContainerView containerView);
    }
}

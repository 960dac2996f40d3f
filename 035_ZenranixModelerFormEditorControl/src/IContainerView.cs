/*
 * A view that holds child views, can list them, optionally only visible ones, and removes a
 * moveable child.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.FormEditorControls
{
    public interface IContainerView : IView
    {
        IEnumerable<IView> GetChildren(bool onlyVisible);
        IView DeleteChild(IMoveableView childView);
    }
}

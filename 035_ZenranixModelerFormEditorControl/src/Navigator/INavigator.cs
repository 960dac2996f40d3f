/*
 * Picks the view to move to from the current one in a given direction, paints itself, and may
 * report a focus location.
 */
using System.Drawing;

namespace Zenranix.Modeler.FormEditorControls.Navigator
{
    internal interface INavigator
    {
        void Reset();
        IView Navigate(IView current, IContainerView formView, Direction direction);
        void Paint(Graphics graphics);
        Point? GetFocusLocation();
    }
}

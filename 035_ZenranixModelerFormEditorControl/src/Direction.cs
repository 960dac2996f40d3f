/*
 * Four directions, passed to INavigator.Navigate to move between views.
 */
namespace Zenranix.Modeler.FormEditorControls
{
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right
    }
}

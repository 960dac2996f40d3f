/*
 * Lets an element report whether it can move left or right, and perform that move.
 */
namespace Zenranix.Modeler.FormEditorControls
{
    public interface IMoveLeftRight
    {
        bool CanMoveLeft();
        void MoveLeft();
        bool CanMoveRight();
        void MoveRight();
    }
}

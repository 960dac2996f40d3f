/*
 * Lets an element report whether it can move up or down, and perform that move.
 */
namespace Zenranix.Modeler.FormEditorControls
{
    public interface IMoveUpDown
    {
        bool CanMoveUp();
        void MoveUp();
        bool CanMoveDown();
        void MoveDown();
    }
}

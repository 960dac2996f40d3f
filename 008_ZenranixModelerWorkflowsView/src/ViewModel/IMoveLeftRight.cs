/*
 * Pairs each move direction with a check method and a method that performs the move.
 */
namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public interface IMoveLeftRight
    {
        bool CanMoveLeft();

        void MoveLeft();

        bool CanMoveRight();

        void MoveRight();
    }
}

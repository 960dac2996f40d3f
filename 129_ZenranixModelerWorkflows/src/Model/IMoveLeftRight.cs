/*
 * A workflow element that reports whether it can move left or right, and that performs those
 * moves.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Workflows.Model
{
    public interface IMoveLeftRight : IWorkflowElement, IDocumentObject
    {
        bool CanMoveLeft();
        void MoveLeft();
        bool CanMoveRight();
        void MoveRight();
    }
}

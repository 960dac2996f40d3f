/*
 * Holds the description text for the drag box's move state.
 */
namespace Zenranix.Modeler.Core.View.DomainModels
{
  public static class DragBoxStateDescription
  {
    public const string MOVE_ELEMENTS = "move element(s)";
  }
}

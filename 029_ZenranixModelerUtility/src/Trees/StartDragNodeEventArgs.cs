/*
 * Carries the node a drag starts from and the object to drag, which a handler may replace.
 */
using System;

namespace Zenranix.Modeler.Utility.Trees
{
  public class StartDragNodeEventArgs : EventArgs
  {
    public StartDragNodeEventArgs(Node node, object dragObject)
    {
      this.Node = node;
      this.DragObject = dragObject;
    }

    public Node Node { get; }

    public object DragObject { get; set; }
  }
}

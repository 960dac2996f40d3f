namespace Zenranix.Modeler.Utility.Trees
{
    /// <summary>
    /// Used to specify the position of a node being dragged with regard to a target node.
    /// </summary>
    public enum NodePosition
    {
        /// <summary>
        /// Specifies that the dragged node is being placed on the target node.
        /// </summary>
        Inside = 0,

        /// <summary>
        /// Specifies that the dragged node is being placed before the target node.
        /// </summary>
        Before = 1,

        /// <summary>
        /// Specifies that the dragged node is being placed after the target node.
        /// </summary>
        After = 2
    }
}

namespace Zenranix.Modeler.Utility.Trees
{
    /// <summary>
    /// Specifies how to draw the selection of the node.
    /// </summary>
    public enum DrawSelectionMode
    {
        /// <summary>
        /// Zero, so a newly created setting draws no selection at all.
        /// </summary>
        None = 0,
        /// <summary>
        /// Active and Inactive separate the look of a selection in a focused control from one in an
        /// unfocused control.
        /// </summary>
        Active = 1,
        Inactive = 2,
        /// <summary>
        /// Stands as a separate value rather than a flag, so it cannot be combined with Active or
        /// Inactive.
        /// </summary>
        FullRowSelect = 3,
    }
}

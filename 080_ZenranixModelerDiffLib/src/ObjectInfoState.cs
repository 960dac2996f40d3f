namespace Zenranix.Modeler.DiffLib
{
    /// <summary>
    /// Object state.
    /// </summary>
    internal enum ObjectInfoState
    {
        /// <summary>
        /// The object is still there.
        /// </summary>
        StillThere,

        /// <summary>
        /// The object was created.
        /// </summary>
        Created,

        /// <summary>
        /// The object was deleted.
        /// </summary>
        Deleted
    }
}

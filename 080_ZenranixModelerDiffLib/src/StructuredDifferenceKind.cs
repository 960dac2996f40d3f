namespace Zenranix.Modeler.DiffLib
{
    /// <summary>
    /// Enumerates types of structured difference.
    /// </summary>
    internal enum StructuredDifferenceKind
    {
        /// <summary>
        /// The units were created.
        /// </summary>
        Create,

        /// <summary>
        /// The units were deleted.
        /// </summary>
        Delete,

        /// <summary>
        /// The units were modified (no pseudo-deletes were involved).
        /// </summary>
        Change,

        /// <summary>
        /// The units were moved from one document to another.
        /// </summary>
        Move
    }
}

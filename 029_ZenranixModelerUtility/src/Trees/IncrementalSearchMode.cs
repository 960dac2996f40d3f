namespace Zenranix.Modeler.Utility.Trees
{
    /// <summary>
    /// Specifies if and how incremental search works on controls which support it.
    /// </summary>
    public enum IncrementalSearchMode
    {
        /// <summary>
        /// Disabled.
        /// </summary>
        None,

        /// <summary>
        /// Find next item with matching prefix on key down.
        /// </summary>
        Standard,

        /// <summary>
        /// Build a string and find its prefix as it's being typed.
        /// </summary>
        Continuous,
    }
}

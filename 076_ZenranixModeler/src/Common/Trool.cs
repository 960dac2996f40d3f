namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Copies the behavior of <see cref="System.Nullable{T}" />,
    /// but allows for an extra state of <see cref="Both" />.
    /// </summary>
    public enum Trool
    {
        /// <summary>
        /// Represents boolean true.
        /// </summary>
        Yes,

        /// <summary>
        /// Represents boolean false.
        /// </summary>
        No,

        /// <summary>
        /// Represents both boolean true and false.
        /// </summary>
        Both
    }
}

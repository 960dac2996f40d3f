namespace Zenranix.Modeler.Utility.TextEditor
{
    /// <summary>
    /// Available error kinds.
    /// </summary>
    public enum ErrorKind
    {
        /// <summary>
        /// Marks code that is invalid and must be corrected by the user.
        /// </summary>
        Error,
        /// <summary>
        /// Marks code that still works but uses something that is deprecated, so it can be shown
        /// with less weight than an Error.
        /// </summary>
        Deprecation
    }
}

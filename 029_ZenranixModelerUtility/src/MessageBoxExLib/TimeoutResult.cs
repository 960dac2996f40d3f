namespace Zenranix.Modeler.Utility.MessageBoxExLib
{
    /// <summary>
    /// The return values for a MessageBoxEx with timeout.
    /// </summary>
    public enum TimeoutResult
    {
        /// <summary>
        /// The timeout finished on the default value.
        /// </summary>
        Default = 0,
        /// <summary>
        /// The user clicked cancel or the form was closed.
        /// </summary>
        Cancel = 1,
        /// <summary>
        /// The MessageBoxEx timed out.
        /// </summary>
        Timeout = 2
    }
}

namespace Zenranix.Modeler.Utility.MessageBoxExLib
{
    /// <summary>
    /// Returned messages, these match the buttons.
    /// Can be compared with "if (MessageBoxExResult.Ok == y)"
    /// </summary>
    public struct MessageBoxExResult
    {
        /// <summary>
        /// The Ok message constant.
        /// </summary>
        public const string Ok = "OK";

        /// <summary>
        /// The Cancel message constant.
        /// </summary>
        public const string Cancel = "Cancel";

        /// <summary>
        /// The Yes message constant.
        /// </summary>
        public const string Yes = "Yes";

        /// <summary>
        /// The No message constant.
        /// </summary>
        public const string No = "No";

        /// <summary>
        /// The Abort message constant.
        /// </summary>
        public const string Abort = "Abort";	// Abort
        /// <summary>
        /// The Retry message constant.
        /// </summary>
        public const string Retry = "Retry";	// Retry
        /// <summary>
        /// The Ignore message constant.
        /// </summary>
        public const string Ignore = "Ignore";	// Ignore

        /// <summary>
        /// The Timeout message constant.
        /// </summary>
        public const string Timeout = "Timeout";	// MessageBoxEx
    }
}

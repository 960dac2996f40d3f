namespace Zenranix.Modeler.Utility.MessageBoxExLib
{
    /// <summary>
    /// Enumeration to pinpoint what icon is loaded.
    /// </summary>
    public enum MessageBoxExIcon
    {
        /// <summary>
        /// None means no icon; the values are plain ordinals, not flags.
        /// </summary>
        None = 0,
        Asterisk = 1,
        Error = 2,
        Exclamation = 3,
        Hand = 4,
        Information = 5,
        Question = 6,
        Stop = 7,
        Warning = 8
    }
}

namespace Zenranix.Modeler.Utility.MessageBoxExLib
{
    /// <summary>
    /// This enumeration contains messagebox button choices.
    /// </summary>
    public enum MessageBoxExButtons
    {
        /// <summary>
        /// Ok is zero, so it cannot be tested as a flag bit.
        /// </summary>
        Ok = 0x00000000,
        Cancel = 0x00000001,
        Yes = 0x00000002,
        No = 0x00000004,
        Abort = 0x00000008,
        Retry = 0x00000010,
        Ignore = 0x00000020,
    }
}

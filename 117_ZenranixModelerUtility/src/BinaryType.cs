namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Bitness of a binary file; UNKNOWN covers files that are not valid binaries.
    /// </summary>
    public enum BinaryType : uint
    {
        /// <summary>
        /// 32 bit binary.
        /// </summary>
        BINARY_32BIT = 0,
        /// <summary>
        /// 64 bit binary.
        /// </summary>
        BINARY_64BIT = 1,
        /// <summary>
        /// unknown or invalid file.
        /// </summary>
        UNKNOWN = 2
    }
}

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Extension methods
    /// </summary>
    public static class RestUtil
    {
        /// <summary>
        /// Checks for illegal characters in a URL path.
        /// </summary>
        /// <remarks>
        /// This is not a complete check since we wish to allow slashes.
        /// For more info, see: https://www.ietf.org/rfc/rfc1738.txt
        /// </remarks>
        public static bool ContainsIllegalCharacters(this string path)
        {
            // Only the listed characters count; any other character, including letters beyond the
            // table, passes. Throws if path is null since this is an extension call.
            return path.IndexOfAny(illegalCharacters) != -1;
        }

        /// <summary>
        /// Array containing urlencoded characters and control characters.
        /// </summary>
        private static readonly char[] illegalCharacters =
            {
                '\x00', '\x01', '\x02', '\x03', '\x04', '\x05', '\x06', '\x07', '\x08', '\x09', '\x10',
                '\x11', '\x12', '\x13', '\x14', '\x15', '\x16', '\x17', '\x18', '\x19', '\x20', '!',
                '"', '#', '$', '%', '&', '\'', '(', ')',
                '\u0127', ' ', '<', '>', '#',
                '%', '"', '{', '}', ',', '\\', '^', '[', ']', '`', ';', '/', '?', ':', '@', '&', '=', '+', '$', ','
            };
    }
}

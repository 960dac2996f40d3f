using System.Globalization;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Number formats for values stored or exchanged as text, independent of the user's culture.
    /// </summary>
    public static class DoubleUtil
    {
        /// <summary>
        /// The invariant culture's number format: '.' as decimal separator, no grouping.
        /// </summary>
        public static readonly NumberFormatInfo InvariantNumberFormatInfo = NumberFormatInfo.InvariantInfo;
    }
}

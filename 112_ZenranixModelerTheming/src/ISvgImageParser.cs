using System;
using Eto.Drawing;

namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// SVG parsers are evil, and therefore they come with a special interface.
    /// </summary>
    internal interface ISvgImageParser
    {
        /// <summary>
        /// Parses the data as a SVG image.
        /// </summary>
        /// <returns>null if the data cannot be parsed</returns>
        [return: Zenranix.Common.CanBeNull]
        Image? Parse(byte[] imageData);

        /// <summary>
        /// Like <see cref="Parse"/>, but value factory is a delegate that will be called if the image could be parsed.
        /// </summary>
        [return: Zenranix.Common.CanBeNull]
        T Parse<T>(byte[] imageData, Func<byte[], T> valueFactory);
    }
}

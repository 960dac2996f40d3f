/*
 * Supplies storage converters that write Location, Dimensions and Color as semicolon-separated
 * integers and parse them back. Each parser splits on ';' and parses the leading parts. Any
 * failure becomes a FormatException that names the input.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.Projects
{
    [Service]
    public class CoreTypeConvertersProvider : IStorageTypeConvertersProvider
    {
        public IEnumerable<StorageTypeConverter> Converters
        {
            // An iterator, so all three converters are created again on each enumeration.
            get
            {
                yield return StorageTypeConverter.Create<Location>(
                    ParseLocation,
                    p => p.X + ";" + p.Y);
                yield return StorageTypeConverter.Create<Dimensions>(
                    ParseSize,
                    d => d.Width + ";" + d.Height);

                // Only R, G and B are written; alpha isn't stored, and three-argument FromArgb
                // reads it back as fully opaque (255).
                yield return StorageTypeConverter.Create<System.Drawing.Color>(
                    ParseColor,
                    c => c.R + ";" + c.G + ";" + c.B);
            }
        }

        private static Location ParseLocation(string str)
        {
            try
            {
                var strs = str.Split(';');
                // Parts beyond the second are ignored, so "3;4;9" gives (3, 4); "3" fails at
                // strs[1].
                return new Location(int.Parse(strs[0]), int.Parse(strs[1]));
            }
            catch
            {
                // Any exception, including one from a null input or a missing part, is replaced,
                // and the original is not kept as the inner exception.
                throw new FormatException($"Invalid Point: {str}");
            }
        }

        private static Dimensions ParseSize(string str)
        {
            try
            {
                var strs = str.Split(';');
                return new Dimensions(int.Parse(strs[0]), int.Parse(strs[1]));
            }
            catch
            {
                throw new FormatException($"Invalid Size: {str}");
            }
        }

        private static System.Drawing.Color ParseColor(string str)
        {
            try
            {
                var strs = str.Split(';');
                // FromArgb rejects components outside 0–255, which also ends in the
                // FormatException below.
                return System.Drawing.Color.FromArgb(int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]));
            }
            catch
            {
                throw new FormatException($"Invalid {nameof(System.Drawing.Color)}: {str}");
            }
        }
    }
}

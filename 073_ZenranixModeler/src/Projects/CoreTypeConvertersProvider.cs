/*
 * Supplies the storage layer with text converters for Location, Dimensions and Color values. Each
 * value is written as its integer fields joined by semicolons and read back by splitting on them.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
    [Service]
    public class CoreTypeConvertersProvider : IStorageTypeConvertersProvider
    {
        public IEnumerable<StorageTypeConverter> Converters
        {
            get
            {
                // The iterator builds fresh converter instances every time Converters is
                // enumerated; a location (3, 4) is written as "3;4".
                yield return StorageTypeConverter.Create(ParseLocation, (Location p) => p.X + ";" + p.Y);
                yield return StorageTypeConverter.Create(ParseSize, (Dimensions d) => d.Width + ";" + d.Height);
                // Only R, G and B are written, so alpha is not kept, and Color.FromArgb with three
                // ints gives an opaque color on parsing.
                yield return StorageTypeConverter.Create(ParseColor, (Color c) => c.R + ";" + c.G + ";" + c.B);
            }
        }

        private static Location ParseLocation(string str)
        {
            try
            {
                // Any failure is rethrown as FormatException, whether from a null string, too few
                // parts, or a non-integer or out-of-range part. Extra parts are ignored, so
                // "3;4;5" parses as (3, 4).
                var values = str.Split(';');
                return new Location(int.Parse(values[0]), int.Parse(values[1]));
            }
            catch
            {
                throw new FormatException($"Invalid Point: {str}");
            }
        }

        private static Dimensions ParseSize(string str)
        {
            try
            {
                var values = str.Split(';');
                return new Dimensions(int.Parse(values[0]), int.Parse(values[1]));
            }
            catch
            {
                throw new FormatException($"Invalid Size: {str}");
            }
        }

        private static Color ParseColor(string str)
        {
            try
            {
                var values = str.Split(';');
                return Color.FromArgb(int.Parse(values[0]), int.Parse(values[1]), int.Parse(values[2]));
            }
            catch
            {
                throw new FormatException($"Invalid Color: {str}");
            }
        }
    }
}

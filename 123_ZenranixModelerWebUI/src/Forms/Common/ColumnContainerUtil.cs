using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    /// <summary>
    /// Column widths of a column container (grid, table, report): their pixel sizes on the canvas,
    /// their text, and resetting and normalizing the weights.
    /// </summary>
    public static class ColumnContainerUtil
    {
        /// <summary>
        /// The weights of a container in weight units add up to this (they are percentages).
        /// </summary>
        public const int TotalWeight = 100;

        /// <summary>
        /// The pixel width of each column within the available width: pixel columns get their own
        /// width, weighted columns share what is left in proportion to their weights. Rounding is
        /// carried over from column to column, so the weighted columns fill the rest exactly.
        /// </summary>
        public static IList<int> ComputeColumnPixelWidths(IEnumerable<QualifiedLength> lengths, int availableWidth)
        {
            var lengthList = lengths.ToList();
            int pixelTotal = lengthList.Where(l => l.Unit == UnitEnum.Pixels).Sum(l => Math.Max(0, l.Value));
            int weightTotal = lengthList.Where(l => l.Unit == UnitEnum.Weight).Sum(l => Math.Max(0, l.Value));
            int remaining = Math.Max(0, availableWidth - pixelTotal);

            var result = new List<int>(lengthList.Count);
            int weightSoFar = 0;
            int pixelsGiven = 0;
            foreach (var length in lengthList)
            {
                if (length.Unit == UnitEnum.Pixels)
                {
                    result.Add(Math.Max(0, length.Value));
                    continue;
                }
                weightSoFar += Math.Max(0, length.Value);
                int end = weightTotal == 0 ? 0 : (int)((long)remaining * weightSoFar / weightTotal);
                result.Add(end - pixelsGiven);
                pixelsGiven = end;
            }
            return result;
        }

        /// <summary>
        /// The width as shown on a column header: "25%" for a weight, "120px" for pixels.
        /// </summary>
        public static string GetWidthStyle(int width, UnitEnum unit)
        {
            return unit == UnitEnum.Pixels ? width + "px" : width + "%";
        }

        /// <summary>
        /// Gives every column an equal weight, the weights adding up to <see cref="TotalWeight"/>
        /// (the first columns take the remainder).
        /// </summary>
        public static void ResetWidths(IColumnContainer container)
        {
            var columns = container.Columns.ToList();
            if (columns.Count == 0)
                return;
            container.WidthUnit = UnitEnum.Weight;
            int share = TotalWeight / columns.Count;
            int rest = TotalWeight % columns.Count;
            for (int i = 0; i < columns.Count; i++)
                columns[i].Width = share + (i < rest ? 1 : 0);
        }

        /// <summary>
        /// Scales the weights of a container in weight units so that they add up to
        /// <see cref="TotalWeight"/>; a container with no weight at all gets equal weights.
        /// Pixel widths are left as they are.
        /// </summary>
        public static void Normalize(this IColumnContainer container)
        {
            if (container.WidthUnit != UnitEnum.Weight)
                return;
            var columns = container.Columns.ToList();
            if (columns.Count == 0)
                return;
            int total = columns.Sum(c => Math.Max(0, c.Width));
            if (total == TotalWeight)
                return;
            if (total == 0)
            {
                ResetWidths(container);
                return;
            }
            var widths = ComputeColumnPixelWidths(columns.Select(c => new QualifiedLength(c.Width, UnitEnum.Weight)), TotalWeight);
            for (int i = 0; i < columns.Count; i++)
                columns[i].Width = widths[i];
        }
    }
}

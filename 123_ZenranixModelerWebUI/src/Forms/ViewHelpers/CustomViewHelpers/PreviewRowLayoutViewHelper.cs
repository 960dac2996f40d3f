/*
 * Lays out preview children side by side in one row and splits the available width among them.
 * CalculateContentSize picks column widths, either in proportion to each child's grow factor or by
 * the minimum, preferred and grow sizes when the column size is Grow. It then passes the widths to
 * SetColumnSizes, which hands out leftover pixels, sizes each child and makes the row as tall as
 * its tallest child. SetContentLocation relies on the childSizes array that SetColumnSizes stores,
 * so sizing must run before placement.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.WidgetPackages;
using static Zenranix.Modeler.WebUI.WidgetPackages.RowLayoutPreviewDefinition;
using static MoreLinq.Extensions.PartitionExtension;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers.CustomViewHelpers
{

    internal class PreviewRowLayoutViewHelper : PreviewContainerViewHelperBase
    {
        /// <summary>
        /// Grow selects GetDynamicColumnSizes; any other value selects GetFixedColumnSizes.
        /// </summary>
        private readonly ColumnSize columnSize;

        internal PreviewRowLayoutViewHelper(RowLayoutPreviewDefinition props, IReadOnlyList<IDynamicViewHelper> children) : base(props, children) =>
            // The definition's ColumnSize (WidgetPackages) has the members of this namespace's, in order.
            columnSize = (ColumnSize)props.ColumnSize;

        protected override int? GetPreferredContentWidth(Graphics graphics)
        {
            if (!children.Any() || children.Any(c => !c.GetPreferredWidth(graphics).HasValue))
            {
                // Without children, or with a child lacking a preferred width, the row layout has no preferred width.
                return null;
            }
            // Every preferred width is known to have a value here, so the sum is the full row's
            // preferred width.
            return children.Sum(c => c.GetPreferredWidth(graphics));
        }

        /// <summary>
        /// An empty row has a minimum width of 0.
        /// </summary>
        protected override int GetMinimumContentWidth(Graphics graphics) => children.Sum(c => c.GetMinimumWidth(graphics));

        protected override void SetContentLocation(Graphics g, Point startLocation)
        {
            // Children are placed left to right on the same y, each moved on by the column width
            // that SetColumnSizes stored in childSizes.
            var cx = startLocation.X;
            var cy = startLocation.Y;
            for (var i = 0; i < children.Count; i++)
            {
                var childSize = childSizes[i];
                // Because Form editor moves the conainer in a shifted location, we need to move by transform (x,y)
                var state = g.Save();
                g.TranslateTransform(cx, cy);
                children[i].SetLocation(g, new Point(cx, cy));
                g.Restore(state);
                cx = cx + childSize.Width;
            }
        }

        protected override void CalculateContentSize(Graphics graphics, int maxWidth)
        {
            width = 0;
            this.height = 0;
            var totalWidth = maxWidth;

            if (children.Any())
            {
                var sizePerChild = (columnSize == ColumnSize.Grow) ? this.GetDynamicColumnSizes(graphics, totalWidth) :
                    // Fixed sized children
                    this.GetFixedColumnSizes(graphics, totalWidth);
                SetColumnSizes(graphics, totalWidth, sizePerChild);
            }
            // The row always reports the full available width, whatever its columns add up to.
            width = maxWidth;
        }

        private int[] GetFixedColumnSizes(Graphics graphics, int maxWidth)
        {
            var totalGrow = GetChildSizes(graphics).Select(size => size.grow).ToArray();
            // The width is split in proportion to grow factors and rounded down. For example, 100
            // px with grows 1 and 2 gives 33 and 66, and SetColumnSizes later hands out the 1 px
            // left over. If every grow is zero, all columns start at 0 and SetColumnSizes spreads the width evenly.
            if (totalGrow.Sum() == 0)
            {
                return new int[totalGrow.Length];
            }
            return totalGrow.Select(growFactor => (int) System.Math.Floor(maxWidth * (growFactor / totalGrow.Sum()))).ToArray();
        }

        private int[] GetDynamicColumnSizes(Graphics graphics, int maxWidth)
        {
            var childSizes = GetChildSizes(graphics);
            var totalMinimum = childSizes.Sum(c => c.minimum);

            // Everything fits, so we distribute remaining space
            var totalPreferred = childSizes.Sum(c => c.preferred ?? c.minimum);
            // Case where every preferred width fits. For example, with 200 px and two children
            // (minimum 20, preferred 50, grow 1) and (minimum 30, no preferred, grow 1), the total
            // is 50+30=80. Only the second child wants to grow, so it takes the 120 px left over
            // and the result is [50, 150].
            if (totalPreferred <= maxWidth)
            {
                var helpers = childSizes.Select(s =>
                    new ChildSizeDistributionHelper(s, !s.preferred.HasValue, s.preferred ?? s.minimum)).ToList();
                // Children that report a preferred width start out not growing, so this lets them
                // share the space when no other child can.
                if (helpers.All(s => !s.WantsToGrow()))
                {
                    // The widgets that have a preferred size, will not be able to grow, so we need to start them growing.
                    helpers.ForEach(s => s.StartGrowing());
                }

                var leftOverSpace = maxWidth - totalPreferred;
                var sumGrow = helpers.Where(s => s.WantsToGrow()).Sum(s => s.Grow);
                helpers.Where(s => s.WantsToGrow()).ForEach(sizeInfo =>
                {
                    sizeInfo.newSize += (int) System.Math.Floor(leftOverSpace * (sizeInfo.Grow / sumGrow));
                });

                return helpers.Select(item => item.newSize).ToArray();
            }

            // Size children
            if (totalMinimum <= maxWidth)
            {
                // Case where the minimum widths fit but the preferred widths do not. Only children
                // with a preferred width grow here, starting from their minimum and never passing
                // their preferred width.
                var helpers = childSizes.Select(s => new ChildSizeDistributionHelper(s, s.preferred.HasValue, s.minimum))
                    .ToList();
                // For example, with 100 px and two children (minimum 20, preferred 40, grow 1) and
                // (minimum 20, preferred 100, grow 1), the first pass gives each 30 more. The
                // first child is capped at 40 and stops growing. The second pass gives the
                // remaining 10 px to the second child, which ends at 60.
                var reiterate = true;
                while (reiterate)
                {
                    reiterate = false;
                    var leftOverSpace = maxWidth - helpers.Sum(s => s.newSize);
                    var sumGrow = helpers.Where(s => s.WantsToGrow()).Sum(item => item.Grow);
                    helpers.Where(s => s.WantsToGrow()).ForEach(item =>
                    {
                        var newSize = item.newSize + (int)System.Math.Floor(leftOverSpace * (item.Grow / sumGrow));
                        // A child without a preferred width never wants to grow in this case, so
                        // the fallback of 0 is not reached here.
                        var preferred = item.Preferred ?? 0;
                        if (newSize > preferred)
                        {
                            item.StopGrowing();
                            reiterate = true;
                        }

                        item.newSize = System.Math.Min(newSize, preferred);
                    });
                }

                return helpers.Select(item => item.newSize).ToArray();
            }

            // Even minimal sizes does not fit.
            var newChildSizes = new int[this.children.Count];
            var leftOverSpace2 = maxWidth;

            // fixed width columns
            var columnSizesWithIndex = childSizes.Select((s, i) => (i, s));
            // Case where even the minimum widths overflow. Item1 holds the columns with a grow
            // below .01, which are served first, and Item2 holds the growing columns.
            var fixedColumnSizes = columnSizesWithIndex.Partition(x => x.s.grow < .01);

            if (fixedColumnSizes.Item1.Any())
            {
                leftOverSpace2 = DistributeLeftOverSpaceToFixedColumns(leftOverSpace2, newChildSizes, fixedColumnSizes.Item1.ToList());
            }

            if (leftOverSpace2 == 0 || !fixedColumnSizes.Item2.Any())
            {
                return newChildSizes;
            }

            DistributeLeftOverSpaceToVariableColumns(leftOverSpace2, newChildSizes, fixedColumnSizes.Item2.ToList());
            return newChildSizes;
        }

        /// <summary>
        /// Gives each fixed column its minimum if all of them fit. Otherwise each one is scaled by
        /// the same ratio, smallest minimum first, with at least 1 px for any column whose minimum
        /// is above 0.
        /// </summary>
        private static int DistributeLeftOverSpaceToFixedColumns(int leftOverSpace, IList<int> sizePerChild,
            IReadOnlyList<(int ix, ChildSize s)> fixedColumnSizes)
        {
            var totalWidthFixed = fixedColumnSizes.Sum(size => size.s.minimum);
            if (totalWidthFixed <= leftOverSpace)
            {
                fixedColumnSizes.ForEach(item =>
                {
                    var (i, fixSize) = item;
                    sizePerChild[i] = fixSize.minimum;
                    leftOverSpace -= fixSize.minimum;
                });
                return leftOverSpace;
            }

            // For example, 50 px for minimums of 30 and 40 gives a ratio of 50/70. The columns get
            // floor(21.4)=21 and floor(28.6)=28, and the 1 px left over goes to the last column in
            // list order.
            var spaceRatio = (double)leftOverSpace / totalWidthFixed;
            fixedColumnSizes.OrderBy(size => size.s.minimum).ForEach(item =>
            {
                if (leftOverSpace == 0)
                {
                    return;
                }

                var (i, c) = item;
                var refinedWidth =
                    (int) System.Math.Floor(
                        c.minimum * spaceRatio);

                if (c.minimum > 0 && refinedWidth == 0 && leftOverSpace > 0)
                {
                    refinedWidth = 1;
                }

                sizePerChild[i] = refinedWidth;
                leftOverSpace -= refinedWidth;
            });
            if (leftOverSpace > 0)
            {
                // The left over space was so small that we can not even divide in integers.
                // This is the fallback, lump in in the last item.
                sizePerChild[fixedColumnSizes.Last().Item1] += leftOverSpace;
            }

            return leftOverSpace;
        }

        private static void DistributeLeftOverSpaceToVariableColumns(int leftOverSpace, IList<int> newChildSizes,
            ICollection<(int, ChildSize)> remainingVariableSizes)
        {
            while (true)
            {
                // Each pass gives its minimum to the first column whose minimum fits within an
                // even share of the remaining space, then removes that column and tries again.
                var (i, min) = remainingVariableSizes.FirstOrDefault(x =>
                    x.Item2.minimum <= leftOverSpace / remainingVariableSizes.Count);
                // FirstOrDefault yields the default tuple (0, null) when nothing matches.
                if (i == 0 && min == null)
                {
                    // Did not find anything
                    break;
                }

                newChildSizes[i] = min.minimum;
                leftOverSpace -= min.minimum;
                remainingVariableSizes.Remove((i, min));
            }

            var leftOverSumGrow = remainingVariableSizes.Sum(x => x.Item2.grow);
            // The columns still left share what remains by grow, largest grow first, and none gets
            // more than its minimum. For example, 40 px for (minimum 40, grow 2) and (minimum 60,
            // grow 1) gives min(40, floor(40*2/3))=26, then min(60, floor(14*1/1))=14.
            remainingVariableSizes.OrderByDescending(item => item.Item2.grow).ForEach(item =>
            {
                var (index, sz) = item;
                var newSize = System.Math.Min(sz.minimum,
                    (int)System.Math.Floor(leftOverSpace * sz.grow / leftOverSumGrow));
                newChildSizes[index] = newSize;
                leftOverSpace -= newSize;
                leftOverSumGrow -= sz.grow;
            });
            if (leftOverSpace > 0)
            {
                // The left over space was so small that we can not even divide in integers.
                // This is the fallback, lump in in the last item.
                newChildSizes[remainingVariableSizes.Last().Item1] += leftOverSpace;
            }
        }

        /// <summary>
        /// Turns the column widths into final child sizes and the row height, and stores childSizes
        /// for SetContentLocation.
        /// </summary>
        private void SetColumnSizes(Graphics graphics, int maxWidth, IList<int> sizePerChild)
        {
            var totalChildrenWidths = sizePerChild.Sum();

            var growthRoom = (maxWidth - totalChildrenWidths);

            var childCount = sizePerChild.Count;
            // Any spare pixels are handed out one at a time from the first column on. For example,
            // [33, 66] with 100 px becomes [34, 66]. If the columns already exceed maxWidth,
            // nothing is added.
            for (var i = 0; i < growthRoom; i++)
            {
                sizePerChild[i % childCount]++;
            }

            // Each child measures itself with its own column width before the height is taken.
            children.ForEach((c, i) => c.CalculateSize(graphics, sizePerChild[i]));

            // layout works with the space normally, but preferred height is the tallest child, with 
            //  minimum height zero (empty row layout)
            this.height = children.Any() ? children.Max(c => c.Rectangle.Height) : 0;

            var childSizes = new Size[sizePerChild.Count];
            for (var i = 0; i < children.Count; i++)
            {
                childSizes[i] = new Size(sizePerChild[i], this.height);
                // Every child is told the row height so that all columns line up to the tallest
                // one.
                children[i].SetPreferredHeight(this.height);
            }

            this.childSizes = childSizes;
        }

        /// <summary>
        /// A snapshot of one child's width needs, taken by GetChildSizes in child order.
        /// </summary>
        private class ChildSize
        {
            public int minimum;
            public int? preferred;
            public double grow;
        }

        /// <summary>
        /// Tracks a child's width while it is being distributed, and whether the child still takes
        /// part in growth.
        /// </summary>
        private class ChildSizeDistributionHelper
        {   
            public int newSize;
            private bool _wantsToGrow;
            private readonly ChildSize sizeInfo;

            public double Grow => sizeInfo.grow;
            public int? Preferred => sizeInfo.preferred;
            /// <summary>
            /// A grow factor whose magnitude is at most .01 counts as none, so such a child never
            /// grows even after StartGrowing.
            /// </summary>
            private bool CanGrow => System.Math.Abs(sizeInfo.grow) > .01f;
            
            public bool WantsToGrow() {
                return _wantsToGrow && CanGrow;
            }

            public void StartGrowing() {
                _wantsToGrow = true;
            }

            public void StopGrowing() {
                _wantsToGrow = false;
            }
            
            public ChildSizeDistributionHelper(ChildSize sizeInfo, bool wantsToGrow, int newSize)
            {
                this.sizeInfo = sizeInfo;
                this._wantsToGrow = wantsToGrow;
                this.newSize = newSize;
            }
            
        }

        /// <summary>
        /// Asks every child for its minimum width, preferred width and grow factor, keeping child
        /// order so that indexes match children.
        /// </summary>
        private List<ChildSize> GetChildSizes(Graphics graphics) => children.Select(c => new ChildSize
            {
                minimum = c.GetMinimumWidth(graphics),
                preferred = c.GetPreferredWidth(graphics),
                grow = c.Grow
            })
            .ToList();

        protected override void SetPreferredContentHeight(int preferredContentHeight)
        {
            var maxChildrenHeight = preferredContentHeight;
            // All children get the height offered to the row, and the row then takes the height of
            // the tallest child.
            children.ForEach(c => c.SetPreferredHeight(maxChildrenHeight));

            // layout works with the space normally, but preferred height is the tallest child, with 
            //  minimum height zero (empty row layout)
            this.height = children.Any() ? children.Max(c => c.Rectangle.Height) : 0;
        }
    }
}

/*
 * Converts horizontal and vertical split panes into equivalent layout grids, either one pane at a
 * time or, after the user confirms, every pane in a project. Replacement happens inside document
 * updates from the updater factory, and each pane is swapped in its container for the grid that
 * BuildReplacement makes. A vertical pane becomes one row with two weighted columns of a 12-column
 * grid. A horizontal pane becomes two rows sized in pixels, each spanning all 12 columns.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.WebUI.Tools
{
    internal static class SplitPaneConverter
    {
        // these values are the closest we can get to recreate the layout as it was previously
        private const int DEFAULT_SPLIT_PANE_POSITION = 50;
        private const int DEFAULT_SPLIT_PANE_HEIGHT = 350;

        /// <summary>
        /// About 100 divided by 12, used to turn a percentage into a weight in a 12-column grid.
        /// </summary>
        private static readonly decimal SIZE_OF_ONE_COLUMN_IN_PERCENTAGES = 8.33m;

        public static void ConvertAll(IProject project)
        {
            // Cancel is the default button (Button2), so pressing Enter leaves the project
            // unchanged.
            var result = MessageBox.Show("Do you want to update Horizontal and Vertical Split Panes to Layout Grids?",
                "Split Panes Convertor", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);

            if (result == DialogResult.OK) ConvertSplitPanes(project);
        }

        public static void Convert(SplitPane splitPane)
        {
            // Converts the one pane within a single update of the document that holds it.
            ServiceLocator.ObsoleteResolve<IUpdaterFactory>().Create(splitPane.GetProject()).UpdateDocument(splitPane.GetDocument(), "split pane conversion",
                () => splitPane.Container.ReplaceChild(splitPane, new[] { BuildReplacement(splitPane) }));
        }

        private static void ConvertSplitPanes(IProject project)
        {
            // Panes are grouped by document so each document gets one update covering all its
            // panes, and the false argument allows no duplicate panes under one key. The ToArray
            // snapshot is taken before any pane is replaced.
            var documentGroupedSplitPanes = new MultiDictionary<IDocument, SplitPane>(false);
            foreach (var splitPane in project.GetAllStorageObjects<SplitPane>().ToArray())
            {
                documentGroupedSplitPanes.Add(splitPane.GetDocument(), splitPane);
            }

            // Runs under a progress display, and each document's callback replaces only the panes
            // recorded for that document in the grouping.
            ProgressUtil.Do(true, false, info =>
                ServiceLocator.ObsoleteResolve<IUpdaterFactory>().Create(project).UpdateDocuments("Convert Split Panes", documentGroupedSplitPanes.Keys,
                    "split pane conversion", document =>
                    {
                        foreach (var splitPane in documentGroupedSplitPanes[document])
                        {
                            splitPane.Container.ReplaceChild(splitPane, new[] { BuildReplacement(splitPane) });
                        }
                    }, true, info));
        }

        private static IWidget BuildReplacement(SplitPane splitPane)
        {
            // A height of zero or less falls back to 350, which becomes the grid's CSS height in
            // pixels.
            var gridHeight = splitPane.Height > 0 ? splitPane.Height : DEFAULT_SPLIT_PANE_HEIGHT;

            var grid =
                Reset(new LayoutGrid(splitPane.Container)
                {
                    Name = splitPane.Name,
                    Class = splitPane.Class,
                    Style = ConcatStyle(splitPane.Style, $"height: {gridHeight}px")
                });

            // A position of zero or less falls back to 50, an even split.
            var position = splitPane.Position > 0 ? splitPane.Position : DEFAULT_SPLIT_PANE_POSITION;
            if (splitPane is VerticalSplitPane)
            {
                // The single row takes the grid's full height, so both columns stretch to it.
                var row = Reset(new LayoutGridRow(grid) {Style = "height: 100%"});


                grid.Rows.Add(row);

                // Weights come from the position percentage. At 50, 50/8.33 ≈ 6.00 gives 6 and 6.
                // At 30, 3.60 rounds to 4 and 70 gives 8.40, which rounds to 8, so the weights
                // still sum to 12.
                row.Columns.Add(new LayoutGridColumn(row)
                {
                    Widget = splitPane.FirstWidget,
                    Weight = (int) Math.Round(position/SIZE_OF_ONE_COLUMN_IN_PERCENTAGES)
                });
                
                row.Columns.Add(new LayoutGridColumn(row)
                {
                    Widget = splitPane.SecondWidget,
                    Weight = (int)Math.Round((100 - position) / SIZE_OF_ONE_COLUMN_IN_PERCENTAGES)
                });
            }
            else
            {
                // The grid height is split by the position percentage, e.g. 350 px at 50 gives two
                // rows of 175 px each.
                var firstRow = Reset(new LayoutGridRow(grid) {Style = $"height: {gridHeight * position / 100}px"});
                var secondRow = Reset(new LayoutGridRow(grid) { Style = $"height: {gridHeight * (100 - position) / 100}px" });
                
                grid.Rows.Add(firstRow);
                grid.Rows.Add(secondRow);

                
                // Each row holds one column with weight 12, the full grid width.
                firstRow.Columns.Add(new LayoutGridColumn(firstRow) { Widget = splitPane.FirstWidget, Weight = 12 });
                secondRow.Columns.Add(new LayoutGridColumn(secondRow) { Widget = splitPane.SecondWidget, Weight = 12 });
            }

            // Every column gets a border, scrolling for overflow and the full height of its row,
            // appended after any style it already has.
            grid.Rows.SelectMany(r => r.Columns)
                .ForEach(c =>
                {
                    c.Style = ConcatStyle(c.Style, "border: 1px solid #ccc");
                    c.Style = ConcatStyle(c.Style, "overflow: auto");
                    c.Style = ConcatStyle(c.Style, "height: 100%");
                });
            return grid;
        }

        /// <summary>
        /// Clears whatever rows the new grid starts with, so only the rows added here remain; the
        /// row overload does the same for columns.
        /// </summary>
        private static LayoutGrid Reset(LayoutGrid grid)
        {
            grid.Rows.Clear();
            return grid;
        }

        private static LayoutGridRow Reset(LayoutGridRow row)
        {
            row.Columns.Clear();
            return row;
        }

        /// <summary>
        /// Joins style declarations with a semicolon, e.g. "color: red" and "height: 10px" give
        /// "color: red;height: 10px". A blank original returns just the appended text.
        /// </summary>
        private static string ConcatStyle(string styleText, string styleToAppend)
        {
            return string.IsNullOrWhiteSpace(styleText)
                ? styleToAppend
                : string.Concat(StringUtil.EnsureEndsWith(styleText, ";"), styleToAppend);
        }
    }
}

/*
 * Grid that lists paused microflows, one per row, with an icon column and text columns for the
 * flow name and its object. Rows come from the delegate given to the constructor, and InitGrid
 * sets up the columns through the base constructor.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Debugger
{
    internal class DebuggerControlGrid : Grid<PausedMicroflow>
    {
        public DebuggerControlGrid([NotNull] Func<IEnumerable<PausedMicroflow>> getData) : base(getData, InitGrid)
        {
            GridViewStyle = "GridViewStyle";
            GridViewBackgroundColor = Eto.Drawing.Color.FromArgb(0xAB, 0xAB, 0xAB, 0xFF);
        }

        private static void InitGrid([NotNull] IEtoGridConfig<PausedMicroflow> config)
        {
            // Clicks select whole rows, and the grid's own toolbar is hidden because
            // DebuggerControl places DebuggerControlToolbar above it.
            config.FullRowSelect = true;
            config.ShowToolbar = false;

            config
                .AddImageColumn(
                    "", 24,
                    pausedMicroflow => ImageRegistry.GetEto(pausedMicroflow.Microflow))
                .FixedWidth();

            config.AddTextColumn("Paused microflow/rule", 10, pausedMicroflow => pausedMicroflow.GetMicroflowName());
            config.AddTextColumn("Object", 10, pausedMicroflow => pausedMicroflow.GetMicroflowObjectName());
        }
    }
}

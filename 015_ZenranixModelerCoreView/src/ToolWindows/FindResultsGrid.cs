/*
 * Configures the results grid with an icon column, a fixed-width number column, sortable module
 * and document columns, one sortable text column per extra column name from the view model, and an
 * optional find-usages icon column. Activating rows navigates to the first one. The column set is
 * read once per grid, which is why column changes need a new grid.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    using System.Linq;
    using Controls.Grids;
    using Eto.Drawing;
    using Zenranix.Modeler.Theming;

    internal class FindResultsGrid
    {
        private readonly FindResultsViewModel viewModel;
        private readonly Image findUsagesIcon = EtoIcons.Search;

        public FindResultsGrid(FindResultsViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public Grid<FindResultViewModel> CreateControl(Func<IEnumerable<FindResultViewModel>> getObjects)
        {
            return new Grid<FindResultViewModel>(getObjects, Init);
        }

        private void Init(IEtoGridConfig<FindResultViewModel> config)
        {
            config.FullRowSelect = true;
            config.ShowToolbar = false;

            config.RowsActivated += (List<FindResultViewModel> rows) => rows.FirstOrDefault()?.Navigate();
            config.AddIconColumn(r => r.Icon);
            config.AddNumberColumn("", 28, r => r.Index).FixedWidth();
            
            config.AddTextColumn("Module", 200, r => r.ModuleName).Sortable();
            config.AddTextColumn("Document", 200, r => r.DocumentName).Sortable();

            int index = 0;
            foreach (string column in viewModel.AdditionalColumns)
            {
                // Each lambda captures its own copy of the position. Capturing index itself would
                // make every extra column read its final value, for example 2 when there are two
                // extra columns.
                int currentIndex = index;
                index++;
                config.AddTextColumn(column, 200, r => r.ColumnValue(currentIndex)).Sortable();
            }

            if (viewModel.FindUsagesVisible)
            {
                config.AddIconColumn(a => findUsagesIcon, r => r.SearchRecursively);
            }
        }
    }
}

/*
 * A grid column that is sortable by default and keeps its sort direction and sort member path in
 * the platform handler, so both properties return whatever the handler holds.
 */
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids.Columns
{
    [Handler(typeof(ISortableEtoGridColumnHandler))]
    public class SortableEtoGridColumn : GridColumn
    {
        public SortableEtoGridColumn()
        {
            Sortable = true;
        }

        private ISortableEtoGridColumnHandler Handler => (ISortableEtoGridColumnHandler)base.Handler;

        public EtoSortDirection SortDirection
        {
            get => Handler.SortDirection;
            set => Handler.SortDirection = value;
        }

        public string SortMemberPath
        {
            get => Handler.SortMemberPath;
            set => Handler.SortMemberPath = value;
        }

        public interface ISortableEtoGridColumnHandler
        {
            EtoSortDirection SortDirection { get; set; }

            string SortMemberPath { get; set; }
        }
    }
}

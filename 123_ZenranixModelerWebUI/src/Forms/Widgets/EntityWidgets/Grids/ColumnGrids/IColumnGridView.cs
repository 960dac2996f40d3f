/*
 * Column grid container view that supports inserting a column at an index, finding the selected
 * column within a form view, giving a row count to draw, and detecting aggregate functions.
 */
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids
{
	internal interface IColumnGridView: IFormsContainerView, IFormsView
	{
		void AddColumnAt(int columnIndex);
		int GetSelectedColumnIndex(FormView formView);
		int NumberOfRowsToDraw{ get; }
    bool HasAggregateFunction();
  }
}

/*
 * Contract for one grid column: reading and writing an object's value, edit rules, click handling,
 * cell formatting, input validation, custom sorting and creation of its DataGridView column.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
	public interface IGridColumn
	{
		object GetValue(object obj);
		bool HasSetter { get; }
		void SetValue(object obj, object value);
		bool IsEditable(object obj);
		void ExecuteClickAction(object obj);
		void ProcessCell(object obj, DataGridViewCell cell);
		Result ValidateValue(string value);
		int CompareObjects(object x, object y);
		bool HasCustomSorting();
		DataGridViewColumn CreateDataGridViewColumn();
	}
}

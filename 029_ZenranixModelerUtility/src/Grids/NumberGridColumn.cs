/*
 * Column for long values, shown right-aligned with ValueType long, that accepts only text
 * long.TryParse can read.
 */
using System;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
	public class NumberGridColumn<TObj> : GridColumn<TObj, long>
	{
		internal NumberGridColumn(GridConfig<TObj> container, string caption, int width, Func<TObj, long> getter)
			: base(container, caption, width, getter)
		{
		}

		protected override DataGridViewColumn CreateColumn()
		{
			return new DataGridViewTextBoxColumn
			{
				ValueType = typeof (long),
				DefaultCellStyle =
				{
					Alignment = DataGridViewContentAlignment.MiddleRight
				}
			};
		}

		/// <summary>
		/// Inputs such as "12.5", "" or numbers outside the long range fail with the message below.
		/// </summary>
		protected override Result DoValidateValue(string value)
		{
			long r;
			if (!long.TryParse(value, out r)) return Result.Failure("Please enter a whole number.");
			return Result.Success();
		}
	}
}

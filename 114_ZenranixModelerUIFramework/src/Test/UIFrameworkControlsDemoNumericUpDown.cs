/*
 * Demonstrates numeric up/down controls bound to int properties. It then places one beside a combo
 * box, a string combo box, a text box and a button, in two rows of 120-wide columns, to compare
 * height and styling. The second row is non-editable.
 */
using System;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.UIFramework.Test
{
	public class UIFrameworkControlsDemoNumericUpDown : IComponentTest
	{
		/// <summary>
		/// Backs five of the numeric controls below, including one in each side-by-side row, so
		/// they all show and change one value.
		/// </summary>
		int IntValue1 { get; set; } = 1;
		int IntValue2 { get; set; } = 5;
		long LongValue { get; set; } = 1;
		int ComboBoxInt { get; set; } = 1;
		string ComboBoxString { get; set; } = "1";
		string StringValue { get; set; } = "I'm so high";
		string StringValueReadonly { get; set; } = "I'm so grey";

		public void CollectControls(IGroup grp)
		{
			grp.AddLabel("Numeric up/down controls with 'int' data type:");
			grp.AddNumericUpDown("Default settings", 1, Int32.MaxValue).Get(() => IntValue1).Set(v => IntValue1 = v);
			grp.AddNumericUpDown("Width=250", 1, Int32.MaxValue).Get(() => IntValue1).Set(v => IntValue1 = v).Width(250);
			// The arguments are minimum 1, maximum 10 and increment 2.
			grp.AddNumericUpDown("Min=1, max=10, inc=2", 1, 10, 2).Get(() => IntValue1).Set(v => IntValue1 = v);

			// IntValue2 starts at 5 and is shared with the non-editable control on the next line.
			grp.AddNumericUpDown("Initial value=5", 1, Int32.MaxValue).Get(() => IntValue2).Set(v => IntValue2 = v);
			grp.AddNumericUpDown("Non editable", 1, Int32.MaxValue).Get(() => IntValue2).Set(v => IntValue2 = v).Editable(false);

			grp.AddLabel("Side-by-side with other controls to compare the height:");
			var table1 = grp.AddTable();
			// The formatter turns each int into its decimal string, so the items read 1, 2 and 3.
			// ShowLabel(false) is applied to each control in the row.
			table1.AddColumn(ColumnWidth.Absolute(120)).AddComboBox("ComboBox", new int[] { 1,2,3 }, i => $"{i}").Get(() => ComboBoxInt).Set(v => ComboBoxInt = v).ShowLabel(false);
			table1.AddColumn(ColumnWidth.Absolute(120)).AddComboBoxString("ComboBoxString", new string[] { "1", "2", "3" }).Get(() => ComboBoxString).Set(v => ComboBoxString = v).ShowLabel(false);
			table1.AddColumn(ColumnWidth.Absolute(120)).AddTextBox("Textbox").Get(() => StringValue).Set(v => StringValue = v).ShowLabel(false);
			table1.AddColumn(ColumnWidth.Absolute(120)).AddNumericUpDown("Numeric up down", 1, Int32.MaxValue).Get(() => IntValue1).Set(v => IntValue1 = v).ShowLabel(false);
			table1.AddColumn(ColumnWidth.Absolute(120)).AddButton("Button", () => { });

			grp.AddLabel("Non-editable side-by-side with other controls to compare the styling:");
			var table2 = grp.AddTable();
			table2.AddColumn(ColumnWidth.Absolute(120)).AddComboBox("ComboBox", new int[] { 1, 2, 3 }, i => $"{i}").Get(() => ComboBoxInt).Set(v => ComboBoxInt = v).ShowLabel(false).Editable(false);
			table2.AddColumn(ColumnWidth.Absolute(120)).AddComboBoxString("ComboBoxString", new string[] { "1", "2", "3" }).Get(() => ComboBoxString).Set(v => ComboBoxString = v).ShowLabel(false).Editable(false);
			// This box binds StringValueReadonly rather than StringValue, so its text stays apart
			// from the editable box above.
			table2.AddColumn(ColumnWidth.Absolute(120)).AddTextBox("Disabled textbox").Get(() => StringValueReadonly).Set(v => StringValueReadonly = v).ShowLabel(false).Editable(false);
			table2.AddColumn(ColumnWidth.Absolute(120)).AddNumericUpDown("Numeric up down", 1, Int32.MaxValue).Get(() => IntValue1).Set(v => IntValue1 = v).ShowLabel(false).Editable(false);
			// The button gets Enabled(false) where the other controls in this row get
			// Editable(false), and its action does nothing.
			table2.AddColumn(ColumnWidth.Absolute(120)).AddButton("Button", () => { }).Enabled(false);
		}
	}
}

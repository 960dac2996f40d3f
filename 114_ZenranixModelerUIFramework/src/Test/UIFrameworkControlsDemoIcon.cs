/*
 * Shows the same settings icon at four sizes defined by the framework, one single-row table per
 * size. Each table has a label column as wide as the control margin and an icon column sized to
 * its content.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework.Test
{
	public class UIFrameworkControlsDemoIcon : IComponentTest
	{
		public void CollectControls(IGroup grp)
		{
			grp.AddLabel("Icons can be added using one of the standard sizes that are defined by the framework:");

			// Only this first table gets a left margin of 20; the three tables after it are added
			// without one.
			var table = grp.AddTable().Margin(left: 20);
			table.AddColumn(ColumnWidth.ControlMargin).AddLabel("Half Size");
			table.AddColumn(ColumnWidth.SizeToContent).AddIcon(EtoIcons.Settings, IconSize.Half);
			var table2 = grp.AddTable();
			table2.AddColumn(ColumnWidth.ControlMargin).AddLabel("Default Size");
			table2.AddColumn(ColumnWidth.SizeToContent).AddIcon(EtoIcons.Settings, IconSize.Default);
			var table3 = grp.AddTable();
			table3.AddColumn(ColumnWidth.ControlMargin).AddLabel("One-and-a-half Size");
			table3.AddColumn(ColumnWidth.SizeToContent).AddIcon(EtoIcons.Settings, IconSize.OneHalf);
			var table4 = grp.AddTable();
			table4.AddColumn(ColumnWidth.ControlMargin).AddLabel("Double Size");
			table4.AddColumn(ColumnWidth.SizeToContent).AddIcon(EtoIcons.Settings, IconSize.Double);

		}
	}
}

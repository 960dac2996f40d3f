/*
 * Lays out two auto-expanding columns with spacing between them. The left column shows panels with
 * the default background, border and padding, then with each of these changed. The right column
 * shows scrollable panels with different maximum heights and resize and shrink settings.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework.Test
{
	public class UIFrameworkControlsDemoPanel : IComponentTest
	{
		public void CollectControls(IGroup grp)
		{
			var table = grp.AddTable();

			var c1 = table.AddColumn(ColumnWidth.AutoExpand);
			// The spacing falls between the two columns because it is added after the first column
			// and before the second.
			table.AddSpacing();
			var c2 = table.AddColumn(ColumnWidth.AutoExpand);
		
			c1.AddLabel("By default panels adjust their size to fit their content");
			var panel1 = c1.AddPanel();
			panel1.AddLabel("The default settings of a panel are:");
			panel1.AddLabel("* A padding of 10");
			panel1.AddLabel("* A theme-dependent background color");
			panel1.AddLabel("* A theme-dependent border color with width 1");

			// The background color depends on the theme: Light picks
			// ColorScheme.PageEditor.Background.ConditionalVisibility, and any other theme picks
			// ColorScheme.MicroflowEditor.ExclusiveSplit.Caption.
			var defaultBackColor = ThemeManager.CurrentTheme == Theming.Theme.Light ? ColorScheme.PageEditor.Background.ConditionalVisibility : ColorScheme.MicroflowEditor.ExclusiveSplit.Caption;
			c1.AddPanel().BackColor(defaultBackColor).AddLabel("The background color can be changed.");
			c1.AddPanel().BorderColor(ColorScheme.Console.Background.Critical).AddLabel("The border color can be changed.");
			// Uses the same border color as the panel above, so the width of 4 is the only change
			// between the two.
			c1.AddPanel().BorderWidth(4).BorderColor(ColorScheme.Console.Background.Critical).AddLabel("The border width can be changed.");
			c1.AddPanel().Padding(2).AddLabel("The padding can be changed.");

			c2.AddLabel("It's possible to enable a vertical scrollbar");
			// The panel's own labels call 150 the maximum initial height. The extra lines below
			// make the content taller than that, so the scrollbar can show.
			var panel3 = c2.AddPanel().Scrollable(150);
			panel3.AddLabel("Panels with a scrollbar have a maximum initial height.");
			panel3.AddLabel("When their contents exceed this height, the scrollbar is shown.");
			panel3.AddLabel("When the dialog is resized, the panel stretches.");
			panel3.AddLabel(" ");
			panel3.AddLabel("One more line.");
			panel3.AddLabel("One more line.");
			panel3.AddLabel("One more line.");
			panel3.AddLabel("One more line.");
			panel3.AddLabel("One more line.");
			panel3.AddLabel("One more line.");

			var panel2 = c2.AddPanel().Scrollable(150, resizable: false);
			panel2.AddLabel("It's possible to prevent panels with scrollbars from changing their size when the dialog is resized.");
			panel2.AddLabel(" ");
			panel2.AddLabel("One more line.");
			panel2.AddLabel("One more line.");
			panel2.AddLabel("One more line.");
			panel2.AddLabel("One more line.");
			panel2.AddLabel("One more line.");
			panel2.AddLabel("One more line.");

			// With a maximum of 400 and only two labels, this panel shows the shrinking that its
			// text describes.
			var panel4 = c2.AddPanel().Scrollable(400, resizable: false);
			panel4.AddLabel("Panels with scrollbars that do not resize will however still shrink if their content is less than their maximum size.");
			panel4.AddLabel("Which is why this panel is less high then the specified maximum height.");

			// Its label says that allowShrinking: false keeps the height at 100 even when the
			// content is shorter.
			var panel5 = c2.AddPanel().Scrollable(100, resizable: false, allowShrinking: false);
			panel5.AddLabel("If necessary, this shrinking behavior can also be disabled to get a true constant height, which may be useful in advanced scenarios where the content is updated dynamically.");
		}
	}
}

/*
 * Builds a Splitter with two stretched stack layouts as panels, then fills each panel from its own
 * group. CreateControl makes only the empty shell. UpdateControl fills both panels, passing the
 * matching group of the previous spec, or null when there is none.
 */
using System.Collections.Generic;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework
{
	/// <summary>
	/// Two groups, one above the other, with a splitter between them that the user can move.
	/// Written from its callers (GroupUtil.AddSplitContainer, FirstPanel/SecondPanel), the way
	/// GroupBoxSpec fills its one group.
	/// </summary>
	public class SplitContainerSpec : FluentFormElement<SplitContainerSpec>
	{
		private readonly GroupBase firstPanel = new GroupBase();
		private readonly GroupBase secondPanel = new GroupBase();

		public IGroup FirstPanel => firstPanel;

		public IGroup SecondPanel => secondPanel;

		/// <summary>
		/// Takes a dynamic width when either panel's group has one.
		/// </summary>
		internal override bool HasDynamicWidth => firstPanel.HasDynamicWidth || secondPanel.HasDynamicWidth;

		internal override bool IsResizable => true;

		internal override bool StretchVertically => true;

		public override IEnumerable<IGroup> Groups => new IGroup[] { firstPanel, secondPanel };

		/// <summary>
		/// Any other split container counts as equivalent whatever its contents; differences
		/// between the panels are handled by UpdateControl.
		/// </summary>
		internal override bool IsEquivalentTo(FormElement that) => that is SplitContainerSpec;

		internal override Control CreateControl(IUIFrameworkControlInner propertiesControl)
		{
			// FixedPanel None means neither panel keeps a fixed size, so both share any change in
			// the splitter's size.
			return new Splitter
			{
				Orientation = Orientation.Vertical,
				FixedPanel = SplitterFixedPanel.None,
				Panel1 = new StackLayout { HorizontalContentAlignment = HorizontalAlignment.Stretch },
				Panel2 = new StackLayout { HorizontalContentAlignment = HorizontalAlignment.Stretch },
			};
		}

		internal override void UpdateControl(IUIFrameworkControlInner propertiesControl, Control control, FormElement oldElement)
		{
			// The casts rely on the control and its panels having come from CreateControl; any
			// other control throws InvalidCastException.
			var splitter = (Splitter)control;
			// Null when the previous element was not a split container, so each group fills its
			// panel without an earlier version.
			var old = oldElement as SplitContainerSpec;
			firstPanel.FillControls(propertiesControl, old?.firstPanel, (StackLayout)splitter.Panel1);
			secondPanel.FillControls(propertiesControl, old?.secondPanel, (StackLayout)splitter.Panel2);
		}
	}
}

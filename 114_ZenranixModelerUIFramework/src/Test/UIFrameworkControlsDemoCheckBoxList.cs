/*
 * Shows two checked list boxes that share the same captions and the same selection, one with a
 * height taken from a numeric field and one resizable, plus a button that appends a random item.
 */
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Test {
	public class UIFrameworkControlsDemoCheckBoxList : IComponentTest {

		private int CheckBoxListHeight1 { get; set; } = 150;

		private readonly List<DemoClass> availableItems = ListUtil.New(new DemoClass(1), new DemoClass(2), new DemoClass(3));
		private IList<string> selectedCheckBoxListItems = new List<string>();

		public void CollectControls(IGroup grp) {
			grp.AddButton("Add Item", () => {
				availableItems.Add(DemoClass.Random());
			});
			// The captions are copied when the controls are built, so an item added by the button
			// appears only after CollectControls runs again.
			var locs = availableItems.Select(e => e.Caption).ToList();

			grp.AddNumericUpDown("Set height", 0, 500, 5).Get(() => CheckBoxListHeight1).Set(v => CheckBoxListHeight1 = v);

			grp.AddLabel("This CheckBoxList has a fixed height:");
			grp.AddCheckedListBox("Select items", locs)
				.Height(CheckBoxListHeight1)
				.Get(() => selectedCheckBoxListItems)
				.Set(v => selectedCheckBoxListItems = v.ToList());

			grp.AddLabel("This one is Resizable:");
			grp.AddCheckedListBox("Select items", locs)
				.Resizable(true)
				.Get(() => selectedCheckBoxListItems)
				.Set(v => selectedCheckBoxListItems = v.ToList());
		}
	}
}

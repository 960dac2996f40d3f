/*
 * Builds a demo that nests one group box inside another and binds a text box in the inner box to a
 * property on this instance.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.UIFramework.Test
{
	public class UIFrameworkControlsDemoGroupBox : IComponentTest
	{
		string GroupBoxNestedTextBoxValue { get; set; } = null;

		public void CollectControls(IGroup grp)
		{
			var groupBoxOutside = grp.AddGroupBox("This is the groupbox header");
			groupBoxOutside.AddLabel("This is the groupbox content");

			var groupBoxInside = groupBoxOutside.AddGroupBox("Nested groupbox");
			groupBoxInside.AddLabel("Groupboxes can also be nested.");
			// The getter and the setter both target GroupBoxNestedTextBoxValue, which starts as
			// null.
			groupBoxInside.AddTextBox("Groupboxes can contain other controls").Get(() => GroupBoxNestedTextBoxValue).Set(v => GroupBoxNestedTextBoxValue = v);
		}
	}
}

/*
 * Builds the single Value combo box for a flow leaving an exclusive split. The choices are the
 * split's flow values, adjusted so that the flow's current value is always selectable. The combo
 * box reads and writes flow.Value directly, so a pick changes the model at once.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
	internal sealed class DecisionFlowFormPart : IFlowFormPart
	{
		private readonly ExclusiveSplitActivity splitActivity;
		private readonly Flow flow;

		public DecisionFlowFormPart(ExclusiveSplitActivity splitActivity, Flow flow)
		{
			this.splitActivity = splitActivity;
			this.flow = flow;
		}

		public void CollectControls(IGroup group)
		{
			List<FlowValue> flowValues = splitActivity.GetFlowValues().ToList();
			FlowValue currentValue = flow.Value;
			// An equal entry is swapped for the flow's own instance, so the selected item is that
			// object. An unmatched current value is put first so it still shows, unless it is
			// NoValue.
			int indexOfValue = flowValues.IndexOf(fv => fv.IsEqualTo(currentValue));
			if (indexOfValue != -1)
			{
				flowValues[indexOfValue] = currentValue;
			}
			else if (!(currentValue is NoValue))
			{
				flowValues.Insert(0, currentValue);
			}

			group.AddGroupBox("General")
			     .AddComboBox("Value", flowValues, value => value.ToCaption())
			     .Get(() => flow.Value)
			     .Set(v => flow.Value = v);
		}

		/// <summary>
		/// There is nothing to check here, so OK is never blocked.
		/// </summary>
		public bool OnOKPressed()
		{
			return true;
		}
	}
}
